/*
 * Protobuf-net contract for one technology record: two unsigned ids, a signed state and level, an
 * unsigned city id, and two signed time values. All seven fields are required, so each is written
 * on serialization even at 0. No setter checks its value, so any int or uint is accepted.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"technology_info")]
    public class technology_info : IExtensible
    {
        private uint _tech_id;

        [ProtoMember(1, IsRequired = true, Name = @"tech_id", DataFormat = DataFormat.TwosComplement)]
        public uint tech_id
        {
            get { return _tech_id; }
            set { _tech_id = value; }
        }

        private uint _tech_position;

        [ProtoMember(2, IsRequired = true, Name = @"tech_position", DataFormat = DataFormat.TwosComplement)]
        public uint tech_position
        {
            get { return _tech_position; }
            set { _tech_position = value; }
        }

        private int _develop_state;

        [ProtoMember(3, IsRequired = true, Name = @"develop_state", DataFormat = DataFormat.TwosComplement)]
        public int develop_state
        {
            get { return _develop_state; }
            set { _develop_state = value; }
        }

        private int _tech_level;

        [ProtoMember(4, IsRequired = true, Name = @"tech_level", DataFormat = DataFormat.TwosComplement)]
        public int tech_level
        {
            get { return _tech_level; }
            set { _tech_level = value; }
        }

        private uint _develop_city_id;

        [ProtoMember(5, IsRequired = true, Name = @"develop_city_id", DataFormat = DataFormat.TwosComplement)]
        public uint develop_city_id
        {
            get { return _develop_city_id; }
            set { _develop_city_id = value; }
        }

        private int _total_time;

        /// <summary>
        /// Nothing in this class relates left_time to total_time or bounds either one. A value of
        /// -1 in either is accepted and costs ten bytes as a varint.
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name = @"total_time", DataFormat = DataFormat.TwosComplement)]
        public int total_time
        {
            get { return _total_time; }
            set { _total_time = value; }
        }

        private int _left_time;

        [ProtoMember(7, IsRequired = true, Name = @"left_time", DataFormat = DataFormat.TwosComplement)]
        public int left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }

        /// <summary>
        /// Returns null, so no extension data is held.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
