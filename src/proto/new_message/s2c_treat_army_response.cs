/*
 * Protobuf-net contract for a response of five required scalar fields: an unsigned error_code and
 * city_id, plus signed operate_type, treat_time and pos_index. Each is always written, so a
 * receiver sees an explicit 0 rather than a missing field.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_treat_army_response")]
    public class s2c_treat_army_response : IExtensible
    {
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        private int _operate_type;

        [ProtoMember(2, IsRequired = true, Name = @"operate_type", DataFormat = DataFormat.TwosComplement)]
        public int operate_type
        {
            get { return _operate_type; }
            set { _operate_type = value; }
        }

        private uint _city_id;

        [ProtoMember(3, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        private int _treat_time;

        /// <summary>
        /// Signed varint: values from 0 to 127 take one byte, but -1 costs ten.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"treat_time", DataFormat = DataFormat.TwosComplement)]
        public int treat_time
        {
            get { return _treat_time; }
            set { _treat_time = value; }
        }

        private int _pos_index;

        [ProtoMember(5, IsRequired = true, Name = @"pos_index", DataFormat = DataFormat.TwosComplement)]
        public int pos_index
        {
            get { return _pos_index; }
            set { _pos_index = value; }
        }

        /// <summary>
        /// Returns null even when asked to create an extension object, so this message carries no
        /// extension data.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
