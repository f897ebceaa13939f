/*
 * Selects a system target with a SystemType enum under tag 1, written as the varint of its numeric
 * value, and an unsigned system id under tag 2. Both are required, so zero values are still sent.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_set_target_system_request")]
    public class c2s_set_target_system_request : IExtensible
    {
        private SystemType _type;

        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public SystemType type
        {
            get { return _type; }
            set { _type = value; }
        }

        private uint _sys_id;

        [ProtoMember(2, IsRequired = true, Name = @"sys_id", DataFormat = DataFormat.TwosComplement)]
        public uint sys_id
        {
            get { return _sys_id; }
            set { _sys_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
