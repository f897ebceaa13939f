/*
 * Describes a castle's magic state in one reply: identifiers and strength as required scalars,
 * user and league names as required strings, and two repeated lists for buff_info and
 * magic_card_info. Scalars and strings are always written. The lists are written one element at a
 * time, each under its own tag, and are omitted when empty. Tags 1 to 8 fix the wire layout, so
 * any new field needs a fresh number.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Magic state of the target castle: owner, buffs on it and its card levels.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_castle_magic_info_response")]
    public class s2c_castle_magic_info_response : IExtensible
    {
        private uint _error_code;
        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        private uint _castle_id;
        [ProtoMember(2, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint castle_id
        {
            get { return _castle_id; }
            set { _castle_id = value; }
        }

        private int _magic_strength;
        [ProtoMember(3, IsRequired = true, Name = @"magic_strength", DataFormat = DataFormat.TwosComplement)]
        public int magic_strength
        {
            get { return _magic_strength; }
            set { _magic_strength = value; }
        }

        /// <summary>
        /// Starts as an empty string rather than null, so a fresh reply already has a value to
        /// write for this required field. league_name follows the same rule.
        /// </summary>
        private string _user_name = "";
        [ProtoMember(4, IsRequired = true, Name = @"user_name", DataFormat = DataFormat.Default)]
        public string user_name
        {
            get { return _user_name; }
            set { _user_name = value; }
        }

        private uint _league_id;
        [ProtoMember(5, IsRequired = true, Name = @"league_id", DataFormat = DataFormat.TwosComplement)]
        public uint league_id
        {
            get { return _league_id; }
            set { _league_id = value; }
        }

        private string _league_name = "";
        [ProtoMember(6, IsRequired = true, Name = @"league_name", DataFormat = DataFormat.Default)]
        public string league_name
        {
            get { return _league_name; }
            set { _league_name = value; }
        }

        /// <summary>
        /// Getter-only and created up front, so the list is never null, and decoding adds entries
        /// to it in wire order.
        /// </summary>
        private readonly List<buff_info> _buff_list = new List<buff_info>();
        [ProtoMember(7, Name = @"buff_list", DataFormat = DataFormat.Default)]
        public List<buff_info> buff_list
        {
            get { return _buff_list; }
        }

        /// <summary>
        /// Follows the buff_list pattern, with magic_card_info elements under tag 8.
        /// </summary>
        private readonly List<magic_card_info> _skill_list = new List<magic_card_info>();
        [ProtoMember(8, Name = @"skill_list", DataFormat = DataFormat.Default)]
        public List<magic_card_info> skill_list
        {
            get { return _skill_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
