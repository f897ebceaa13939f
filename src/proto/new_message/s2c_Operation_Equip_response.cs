/*
 * Returns an error_code, an optional EquipmentInfo, an operation_type and two signed times,
 * total_time and left_time. Every scalar is required and written each time, while eqGroup is left
 * out when null.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_Operation_Equip_response")]
    public class s2c_Operation_Equip_response : IExtensible
    {
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// Optional and null by default; after a read without tag 2 it stays null, so readers test
        /// it before use.
        /// </summary>
        private EquipmentInfo _eqGroup;

        [ProtoMember(2, IsRequired = false, Name = @"eqGroup", DataFormat = DataFormat.Default)]
        public EquipmentInfo eqGroup
        {
            get { return _eqGroup; }
            set { _eqGroup = value; }
        }

        private uint _operation_type;

        [ProtoMember(3, IsRequired = true, Name = @"operation_type", DataFormat = DataFormat.TwosComplement)]
        public uint operation_type
        {
            get { return _operation_type; }
            set { _operation_type = value; }
        }

        /// <summary>
        /// total_time and left_time are plain ints, and the class does no range check between them,
        /// so a pair such as 60 and 90 passes through as sent. A value such as -1 round-trips as a
        /// ten-byte varint.
        /// </summary>
        private int _total_time;

        [ProtoMember(4, IsRequired = true, Name = @"total_time", DataFormat = DataFormat.TwosComplement)]
        public int total_time
        {
            get { return _total_time; }
            set { _total_time = value; }
        }

        private int _left_time;

        [ProtoMember(5, IsRequired = true, Name = @"left_time", DataFormat = DataFormat.TwosComplement)]
        public int left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
