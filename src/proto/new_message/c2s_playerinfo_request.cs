/*
 * Protobuf-net message holding a single required 64-bit user id at tag 1, written as an unsigned
 * varint and sent as 0 when unset.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_playerinfo_request")]
    public class c2s_playerinfo_request : IExtensible
    {
        private ulong _user_id;

        [ProtoMember(1, IsRequired = true, Name = @"user_id", DataFormat = DataFormat.TwosComplement)]
        public ulong user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
