/*
 * Describes one castle for protobuf-net: identity, owner kingdom, icon and name, grid position,
 * race, level, marching limits, state, and army and trap capacities under required tags 1 to 13,
 * plus an optional reserve string under tag 14. Required fields are written on every send even
 * when they are zero, while reserve is left out whenever it equals its empty default. Enum fields
 * travel as the varint of their numeric value, and the two capacities are 64-bit signed varints.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"castle_info")]
    public class castle_info : IExtensible
    {
        private uint _city_id;

        [ProtoMember(1, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        private uint _kingdom;

        [ProtoMember(2, IsRequired = true, Name = @"kingdom", DataFormat = DataFormat.TwosComplement)]
        public uint kingdom
        {
            get { return _kingdom; }
            set { _kingdom = value; }
        }

        private int _iconId;

        [ProtoMember(3, IsRequired = true, Name = @"iconId", DataFormat = DataFormat.TwosComplement)]
        public int iconId
        {
            get { return _iconId; }
            set { _iconId = value; }
        }

        /// <summary>
        /// Starts empty, so an unnamed castle still writes a zero-length tag-4 string.
        /// </summary>
        private string _city_name = "";

        [ProtoMember(4, IsRequired = true, Name = @"city_name", DataFormat = DataFormat.Default)]
        public string city_name
        {
            get { return _city_name; }
            set { _city_name = value; }
        }

        /// <summary>
        /// Grid coordinates are signed plain varints, so x = -5 takes ten bytes while x = 5 takes
        /// one.
        /// </summary>
        private int _grid_x;

        [ProtoMember(5, IsRequired = true, Name = @"grid_x", DataFormat = DataFormat.TwosComplement)]
        public int grid_x
        {
            get { return _grid_x; }
            set { _grid_x = value; }
        }

        private int _grid_y;

        [ProtoMember(6, IsRequired = true, Name = @"grid_y", DataFormat = DataFormat.TwosComplement)]
        public int grid_y
        {
            get { return _grid_y; }
            set { _grid_y = value; }
        }

        /// <summary>
        /// castle_race is sent as its numeric value under tag 7; the names behind the numbers live
        /// in the enum, not here.
        /// </summary>
        private castle_race _race;

        [ProtoMember(7, IsRequired = true, Name = @"race", DataFormat = DataFormat.TwosComplement)]
        public castle_race race
        {
            get { return _race; }
            set { _race = value; }
        }

        private int _level;

        [ProtoMember(8, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        private int _marching_maxcount;

        [ProtoMember(9, IsRequired = true, Name = @"marching_maxcount", DataFormat = DataFormat.TwosComplement)]
        public int marching_maxcount
        {
            get { return _marching_maxcount; }
            set { _marching_maxcount = value; }
        }

        private int _marching_maxrow;

        [ProtoMember(10, IsRequired = true, Name = @"marching_maxrow", DataFormat = DataFormat.TwosComplement)]
        public int marching_maxrow
        {
            get { return _marching_maxrow; }
            set { _marching_maxrow = value; }
        }

        /// <summary>
        /// Tag 11 carries castle_state the same way, as the enum's underlying number.
        /// </summary>
        private castle_state _state;

        [ProtoMember(11, IsRequired = true, Name = @"state", DataFormat = DataFormat.TwosComplement)]
        public castle_state state
        {
            get { return _state; }
            set { _state = value; }
        }

        /// <summary>
        /// These use long rather than int, so capacities above int.MaxValue (2,147,483,647)
        /// survive; a value of 3,000,000,000 takes five varint bytes.
        /// </summary>
        private long _army_maxnum;

        [ProtoMember(12, IsRequired = true, Name = @"army_maxnum", DataFormat = DataFormat.TwosComplement)]
        public long army_maxnum
        {
            get { return _army_maxnum; }
            set { _army_maxnum = value; }
        }

        private long _trap_maxnum;

        [ProtoMember(13, IsRequired = true, Name = @"trap_maxnum", DataFormat = DataFormat.TwosComplement)]
        public long trap_maxnum
        {
            get { return _trap_maxnum; }
            set { _trap_maxnum = value; }
        }

        /// <summary>
        /// Optional field: with IsRequired false and DefaultValue set to the empty string,
        /// protobuf-net skips it when it is empty, and a message read without tag 14 keeps the
        /// initialiser's empty string.
        /// </summary>
        private string _reserve = "";

        [ProtoMember(14, IsRequired = false, Name = @"reserve", DataFormat = DataFormat.Default)]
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
