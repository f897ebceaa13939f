/*
 * Holds a single signed open_type under tag 1, written on every send because it is required; as a
 * plain varint, a negative value takes ten bytes.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_system_info_request")]
    public class c2s_system_info_request : IExtensible
    {
        private int _open_type;

        [ProtoMember(1, IsRequired = true, Name = @"open_type", DataFormat = DataFormat.TwosComplement)]
        public int open_type
        {
            get { return _open_type; }
            set { _open_type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
