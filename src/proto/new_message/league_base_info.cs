/*
 * Describes an alliance for the protobuf-net wire format in twenty fields: identity, text, level
 * and counters, a nested league_flag_info emblem, a repeated list of league_rank_info entries and
 * a leader summary. Every scalar and string field is marked required and is written even at its
 * default, while the emblem is optional and the rank list is repeated. String fields start as
 * empty strings, so a freshly built object has no null text. The rank list object is created once
 * and never replaced; deserializing fills it in place.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"league_base_info")]
    public class league_base_info : IExtensible
    {
        private uint _league_id;

        [ProtoMember(1, IsRequired = true, Name = @"league_id", DataFormat = DataFormat.TwosComplement)]
        public uint league_id
        {
            get { return _league_id; }
            set { _league_id = value; }
        }

        private uint _league_kingdom;

        [ProtoMember(2, IsRequired = true, Name = @"league_kingdom", DataFormat = DataFormat.TwosComplement)]
        public uint league_kingdom
        {
            get { return _league_kingdom; }
            set { _league_kingdom = value; }
        }

        private string _league_name = "";

        [ProtoMember(3, IsRequired = true, Name = @"league_name", DataFormat = DataFormat.Default)]
        public string league_name
        {
            get { return _league_name; }
            set { _league_name = value; }
        }

        private string _league_tag = "";

        [ProtoMember(4, IsRequired = true, Name = @"league_tag", DataFormat = DataFormat.Default)]
        public string league_tag
        {
            get { return _league_tag; }
            set { _league_tag = value; }
        }

        private string _league_title = "";

        [ProtoMember(5, IsRequired = true, Name = @"league_title", DataFormat = DataFormat.Default)]
        public string league_title
        {
            get { return _league_title; }
            set { _league_title = value; }
        }

        /// <summary>
        /// league_level and the other int fields here use plain varints, so negatives are legal but
        /// cost ten bytes each.
        /// </summary>
        private int _league_level;

        [ProtoMember(6, IsRequired = true, Name = @"league_level", DataFormat = DataFormat.TwosComplement)]
        public int league_level
        {
            get { return _league_level; }
            set { _league_level = value; }
        }

        /// <summary>
        /// The emblem is optional and has no initial value, so it is null until assigned or read; a
        /// null emblem is left out of the message, and readers must check for null before using it.
        /// </summary>
        private league_flag_info _league_emblem;

        [ProtoMember(7, IsRequired = false, Name = @"league_emblem", DataFormat = DataFormat.Default)]
        public league_flag_info league_emblem
        {
            get { return _league_emblem; }
            set { _league_emblem = value; }
        }

        private string _league_declar = "";

        [ProtoMember(8, IsRequired = true, Name = @"league_declar", DataFormat = DataFormat.Default)]
        public string league_declar
        {
            get { return _league_declar; }
            set { _league_declar = value; }
        }

        /// <summary>
        /// league_createtime and league_power are 64-bit, unlike leader_power at field 16, which is
        /// a 32-bit int.
        /// </summary>
        private long _league_createtime;

        [ProtoMember(9, IsRequired = true, Name = @"league_createtime", DataFormat = DataFormat.TwosComplement)]
        public long league_createtime
        {
            get { return _league_createtime; }
            set { _league_createtime = value; }
        }

        private int _league_autoaccept;

        [ProtoMember(10, IsRequired = true, Name = @"league_autoaccept", DataFormat = DataFormat.TwosComplement)]
        public int league_autoaccept
        {
            get { return _league_autoaccept; }
            set { _league_autoaccept = value; }
        }

        private long _league_power;

        [ProtoMember(11, IsRequired = true, Name = @"league_power", DataFormat = DataFormat.TwosComplement)]
        public long league_power
        {
            get { return _league_power; }
            set { _league_power = value; }
        }

        private int _league_mbercount;

        [ProtoMember(12, IsRequired = true, Name = @"league_mbercount", DataFormat = DataFormat.TwosComplement)]
        public int league_mbercount
        {
            get { return _league_mbercount; }
            set { _league_mbercount = value; }
        }

        /// <summary>
        /// Readonly and getter-only: callers add or clear entries rather than assign a new list,
        /// and deserializing into an existing instance appends to whatever the list already holds.
        /// An empty list writes nothing for field 13.
        /// </summary>
        private readonly List<league_rank_info> _league_rank = new List<league_rank_info>();

        [ProtoMember(13, Name = @"league_rank", DataFormat = DataFormat.Default)]
        public List<league_rank_info> league_rank
        {
            get { return _league_rank; }
        }

        /// <summary>
        /// The leader id is a 64-bit unsigned value, the same width as user_id in
        /// league_member_info, while league_id is 32-bit.
        /// </summary>
        private ulong _leader_userid;

        [ProtoMember(14, IsRequired = true, Name = @"leader_userid", DataFormat = DataFormat.TwosComplement)]
        public ulong leader_userid
        {
            get { return _leader_userid; }
            set { _leader_userid = value; }
        }

        private string _leader_name = "";

        [ProtoMember(15, IsRequired = true, Name = @"leader_name", DataFormat = DataFormat.Default)]
        public string leader_name
        {
            get { return _leader_name; }
            set { _leader_name = value; }
        }

        private int _leader_power;

        [ProtoMember(16, IsRequired = true, Name = @"leader_power", DataFormat = DataFormat.TwosComplement)]
        public int leader_power
        {
            get { return _leader_power; }
            set { _leader_power = value; }
        }

        private int _leader_iconid;

        [ProtoMember(17, IsRequired = true, Name = @"leader_iconid", DataFormat = DataFormat.TwosComplement)]
        public int leader_iconid
        {
            get { return _leader_iconid; }
            set { _leader_iconid = value; }
        }

        private int _league_language;

        [ProtoMember(18, IsRequired = true, Name = @"league_language", DataFormat = DataFormat.TwosComplement)]
        public int league_language
        {
            get { return _league_language; }
            set { _league_language = value; }
        }

        private int _league_army_color;

        [ProtoMember(19, IsRequired = true, Name = @"league_army_color", DataFormat = DataFormat.TwosComplement)]
        public int league_army_color
        {
            get { return _league_army_color; }
            set { _league_army_color = value; }
        }

        /// <summary>
        /// max_count is field 20, the highest number in this message; a new field needs a number
        /// not already taken, such as 21.
        /// </summary>
        private int _max_count;

        [ProtoMember(20, IsRequired = true, Name = @"max_count", DataFormat = DataFormat.TwosComplement)]
        public int max_count
        {
            get { return _max_count; }
            set { _max_count = value; }
        }

        /// <summary>
        /// Returns null whatever createIfMissing is, so unknown fields found while reading are not
        /// kept on the object.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
