/*
 * Protobuf-net message holding one required unsigned id at tag 1, written as a varint even when it
 * is 0.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_save_trigger_request")]
    public class c2s_save_trigger_request : IExtensible
    {
        private uint _id;

        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
