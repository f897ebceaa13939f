/*
 * Gathers a player's profile into one protobuf-net message of 21 fields. Tags 1 to 20 are required
 * and written on every serialize. Tag 21 is optional and skipped when it equals its declared
 * default. Every string field starts as "" rather than null. Ids such as role_id, kingdom and
 * league_id are unsigned, and every number is sent as a plain varint.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"role_info")]
    public class role_info : IExtensible
    {
        /// <summary>
        /// A ulong at tag 1 covers the full 64-bit range; as a varint, ids at or above 2^63 take
        /// ten bytes.
        /// </summary>
        private ulong _role_id;

        [ProtoMember(1, IsRequired = true, Name = @"role_id", DataFormat = DataFormat.TwosComplement)]
        public ulong role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }

        /// <summary>
        /// Starting at "" means a freshly built role_info has a non-null value to write for this
        /// required field. The same holds for kingdom_name, signature and league_tag.
        /// </summary>
        private string _role_name = "";

        [ProtoMember(2, IsRequired = true, Name = @"role_name", DataFormat = DataFormat.Default)]
        public string role_name
        {
            get { return _role_name; }
            set { _role_name = value; }
        }

        private uint _kingdom;

        [ProtoMember(3, IsRequired = true, Name = @"kingdom", DataFormat = DataFormat.TwosComplement)]
        public uint kingdom
        {
            get { return _kingdom; }
            set { _kingdom = value; }
        }

        private string _kingdom_name = "";

        [ProtoMember(4, IsRequired = true, Name = @"kingdom_name", DataFormat = DataFormat.Default)]
        public string kingdom_name
        {
            get { return _kingdom_name; }
            set { _kingdom_name = value; }
        }

        private int _headIcon;

        [ProtoMember(5, IsRequired = true, Name = @"headIcon", DataFormat = DataFormat.TwosComplement)]
        public int headIcon
        {
            get { return _headIcon; }
            set { _headIcon = value; }
        }

        private int _level;

        [ProtoMember(6, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        /// <summary>
        /// gold, vip_exp, vip_time_remaining and player_power are longs, so they hold values past
        /// 2,147,483,647 that int fields such as level cannot.
        /// </summary>
        private long _gold;

        [ProtoMember(7, IsRequired = true, Name = @"gold", DataFormat = DataFormat.TwosComplement)]
        public long gold
        {
            get { return _gold; }
            set { _gold = value; }
        }

        private int _vip_level;

        [ProtoMember(8, IsRequired = true, Name = @"vip_level", DataFormat = DataFormat.TwosComplement)]
        public int vip_level
        {
            get { return _vip_level; }
            set { _vip_level = value; }
        }

        private long _vip_exp;

        [ProtoMember(9, IsRequired = true, Name = @"vip_exp", DataFormat = DataFormat.TwosComplement)]
        public long vip_exp
        {
            get { return _vip_exp; }
            set { _vip_exp = value; }
        }

        private long _vip_time_remaining;

        [ProtoMember(10, IsRequired = true, Name = @"vip_time_remaining", DataFormat = DataFormat.TwosComplement)]
        public long vip_time_remaining
        {
            get { return _vip_time_remaining; }
            set { _vip_time_remaining = value; }
        }

        private long _player_power;

        [ProtoMember(11, IsRequired = true, Name = @"player_power", DataFormat = DataFormat.TwosComplement)]
        public long player_power
        {
            get { return _player_power; }
            set { _player_power = value; }
        }

        /// <summary>
        /// kingdom_title and league_id are uints, so a value read from the wire is never negative;
        /// an untouched instance writes 0 for both.
        /// </summary>
        private uint _kingdom_title;

        [ProtoMember(12, IsRequired = true, Name = @"kingdom_title", DataFormat = DataFormat.TwosComplement)]
        public uint kingdom_title
        {
            get { return _kingdom_title; }
            set { _kingdom_title = value; }
        }

        private uint _league_id;

        [ProtoMember(13, IsRequired = true, Name = @"league_id", DataFormat = DataFormat.TwosComplement)]
        public uint league_id
        {
            get { return _league_id; }
            set { _league_id = value; }
        }

        /// <summary>
        /// Carried as an int, not a bool, so any value, including ones other than 0 and 1, passes
        /// through unchanged.
        /// </summary>
        private int _isleader;

        [ProtoMember(14, IsRequired = true, Name = @"isleader", DataFormat = DataFormat.TwosComplement)]
        public int isleader
        {
            get { return _isleader; }
            set { _isleader = value; }
        }

        /// <summary>
        /// league_rank and kill_num are signed; a negative value such as -1 is accepted and costs
        /// ten bytes as a TwosComplement varint.
        /// </summary>
        private int _league_rank;

        [ProtoMember(15, IsRequired = true, Name = @"league_rank", DataFormat = DataFormat.TwosComplement)]
        public int league_rank
        {
            get { return _league_rank; }
            set { _league_rank = value; }
        }

        private int _kill_num;

        [ProtoMember(16, IsRequired = true, Name = @"kill_num", DataFormat = DataFormat.TwosComplement)]
        public int kill_num
        {
            get { return _kill_num; }
            set { _kill_num = value; }
        }

        private string _signature = "";

        [ProtoMember(17, IsRequired = true, Name = @"signature", DataFormat = DataFormat.Default)]
        public string signature
        {
            get { return _signature; }
            set { _signature = value; }
        }

        private int _interior;

        [ProtoMember(18, IsRequired = true, Name = @"interior", DataFormat = DataFormat.TwosComplement)]
        public int interior
        {
            get { return _interior; }
            set { _interior = value; }
        }

        private int _military;

        [ProtoMember(19, IsRequired = true, Name = @"military", DataFormat = DataFormat.TwosComplement)]
        public int military
        {
            get { return _military; }
            set { _military = value; }
        }

        private string _league_tag = "";

        [ProtoMember(20, IsRequired = true, Name = @"league_tag", DataFormat = DataFormat.Default)]
        public string league_tag
        {
            get { return _league_tag; }
            set { _league_tag = value; }
        }

        private string _reserve = "";

        /// <summary>
        /// With IsRequired false and DefaultValue(""), protobuf-net leaves reserve out when it
        /// equals the empty string. On read, a missing tag 21 leaves the field at its ""
        /// initializer, so both sides agree on the default.
        /// </summary>
        [ProtoMember(21, IsRequired = false, Name = @"reserve", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string reserve
        {
            get { return _reserve; }
            set { _reserve = value; }
        }

        /// <summary>
        /// Returns null for any argument, so this contract keeps no extension store, and fields
        /// outside tags 1 to 21 have nowhere to be held when read.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
