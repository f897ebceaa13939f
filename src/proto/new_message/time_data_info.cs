/*
 * Protobuf-net contract for one timed entry: required signed operate_type, pos_index, left_time,
 * total_time and ishelped, a required unsigned config_id, and an optional reserve string. The
 * System.ComponentModel import supplies the DefaultValue attribute that lets reserve be omitted
 * when empty.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"time_data_info")]
    public class time_data_info : IExtensible
    {
        private int _operate_type;

        [ProtoMember(1, IsRequired = true, Name = @"operate_type", DataFormat = DataFormat.TwosComplement)]
        public int operate_type
        {
            get { return _operate_type; }
            set { _operate_type = value; }
        }

        private int _pos_index;

        [ProtoMember(2, IsRequired = true, Name = @"pos_index", DataFormat = DataFormat.TwosComplement)]
        public int pos_index
        {
            get { return _pos_index; }
            set { _pos_index = value; }
        }

        private uint _config_id;

        [ProtoMember(3, IsRequired = true, Name = @"config_id", DataFormat = DataFormat.TwosComplement)]
        public uint config_id
        {
            get { return _config_id; }
            set { _config_id = value; }
        }

        private int _left_time;

        /// <summary>
        /// left_time precedes total_time here as fields 4 and 5, the reverse of technology_info,
        /// where field 6 is total_time and field 7 is left_time.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"left_time", DataFormat = DataFormat.TwosComplement)]
        public int left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }

        private int _total_time;

        [ProtoMember(5, IsRequired = true, Name = @"total_time", DataFormat = DataFormat.TwosComplement)]
        public int total_time
        {
            get { return _total_time; }
            set { _total_time = value; }
        }

        private int _ishelped;

        /// <summary>
        /// An int rather than a bool, so any value is accepted. It is written as a varint like the
        /// other required fields.
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name = @"ishelped", DataFormat = DataFormat.TwosComplement)]
        public int ishelped
        {
            get { return _ishelped; }
            set { _ishelped = value; }
        }

        /// <summary>
        /// Initialized to "" to agree with DefaultValue(""). An empty reserve is skipped on write,
        /// and a message without field 7 leaves it "" rather than null.
        /// </summary>
        private string _reserve = "";

        [ProtoMember(7, IsRequired = false, Name = @"reserve", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string reserve
        {
            get { return _reserve; }
            set { _reserve = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
