/*
 * Confirms a target system choice by returning error_id, the sys_id and its SystemType, the same
 * enum the reform reply uses.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_set_target_system_response")]
    public class s2c_set_target_system_response : IExtensible
    {
        private uint _error_id;

        [ProtoMember(1, IsRequired = true, Name = @"error_id", DataFormat = DataFormat.TwosComplement)]
        public uint error_id
        {
            get { return _error_id; }
            set { _error_id = value; }
        }

        private uint _sys_id;

        /// <summary>
        /// sys_id is unsigned and separate from type; nothing here checks that the two match.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"sys_id", DataFormat = DataFormat.TwosComplement)]
        public uint sys_id
        {
            get { return _sys_id; }
            set { _sys_id = value; }
        }

        private SystemType _type;

        /// <summary>
        /// An enum at field 3, sent as a varint of its underlying value; it is required, so a value
        /// of 0 appears as 18 00.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public SystemType type
        {
            get { return _type; }
            set { _type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
