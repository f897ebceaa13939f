/*
 * Protobuf-net message holding an operation code and a 64-bit role id, both required.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_op_person_request")]
    public class c2s_op_person_request : IExtensible
    {
        /// <summary>
        /// The op value is not interpreted here. Both fields are sent even at 0, so an unset
        /// message encodes op 0 for role 0.
        /// </summary>
        private uint _op;

        [ProtoMember(1, IsRequired = true, Name = @"op", DataFormat = DataFormat.TwosComplement)]
        public uint op
        {
            get { return _op; }
            set { _op = value; }
        }

        private ulong _roleid;

        [ProtoMember(2, IsRequired = true, Name = @"roleid", DataFormat = DataFormat.TwosComplement)]
        public ulong roleid
        {
            get { return _roleid; }
            set { _roleid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
