/*
 * Holds one record for protobuf-net serialization, with ten required members numbered 1 to 10,
 * each kept in a private field behind a plain get/set property. The serializer matches members by
 * these numbers, so the numbers, not the names or their order here, fix the wire layout.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"relic_carry_info")]
    public class relic_carry_info : IExtensible
    {
        private ulong _player_id;

        /// <summary>
        /// TwosComplement writes the value as a plain varint, and IsRequired makes protobuf-net
        /// write the field even when it holds its default of zero.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"player_id", DataFormat = DataFormat.TwosComplement)]
        public ulong player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }

        private uint _league_id;

        [ProtoMember(2, IsRequired = true, Name = @"league_id", DataFormat = DataFormat.TwosComplement)]
        public uint league_id
        {
            get { return _league_id; }
            set { _league_id = value; }
        }

        private int _player_icon;

        [ProtoMember(3, IsRequired = true, Name = @"player_icon", DataFormat = DataFormat.TwosComplement)]
        public int player_icon
        {
            get { return _player_icon; }
            set { _player_icon = value; }
        }

        private int _player_level;

        [ProtoMember(4, IsRequired = true, Name = @"player_level", DataFormat = DataFormat.TwosComplement)]
        public int player_level
        {
            get { return _player_level; }
            set { _player_level = value; }
        }

        private long _player_power;

        /// <summary>
        /// A negative value under TwosComplement is not zigzag encoded, so it takes ten bytes on
        /// the wire.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"player_power", DataFormat = DataFormat.TwosComplement)]
        public long player_power
        {
            get { return _player_power; }
            set { _player_power = value; }
        }

        /// <summary>
        /// Starting as an empty string means an unset name is written as a zero-length string
        /// instead of being left out.
        /// </summary>
        private string _player_name = "";

        [ProtoMember(6, IsRequired = true, Name = @"player_name", DataFormat = DataFormat.Default)]
        public string player_name
        {
            get { return _player_name; }
            set { _player_name = value; }
        }

        private string _league_tag = "";

        [ProtoMember(7, IsRequired = true, Name = @"league_tag", DataFormat = DataFormat.Default)]
        public string league_tag
        {
            get { return _league_tag; }
            set { _league_tag = value; }
        }

        private int _left_time;

        [ProtoMember(8, IsRequired = true, Name = @"left_time", DataFormat = DataFormat.TwosComplement)]
        public int left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }

        private int _tatol_time;

        [ProtoMember(9, IsRequired = true, Name = @"tatol_time", DataFormat = DataFormat.TwosComplement)]
        public int tatol_time
        {
            get { return _tatol_time; }
            set { _tatol_time = value; }
        }

        private float _hand_speed;

        /// <summary>
        /// FixedSize stores the float as four raw bytes rather than as a varint.
        /// </summary>
        [ProtoMember(10, IsRequired = true, Name = @"hand_speed", DataFormat = DataFormat.FixedSize)]
        public float hand_speed
        {
            get { return _hand_speed; }
            set { _hand_speed = value; }
        }

        /// <summary>
        /// Returning null gives protobuf-net no extension store, so fields with unknown numbers
        /// read from input are not kept and are not written back out.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
