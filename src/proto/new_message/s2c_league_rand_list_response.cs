/*
 * Answer with a status code, a repeated list of league_base_info in field 2 and a repeated list of
 * uint ids in field 3.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Alliances on offer, and those the player has applied to.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_league_rand_list_response")]
    public class s2c_league_rand_list_response : IExtensible
    {
        private uint _error_code;
        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        private readonly List<league_base_info> _league_list = new List<league_base_info>();
        [ProtoMember(2, Name = @"league_list", DataFormat = DataFormat.Default)]
        public List<league_base_info> league_list
        {
            get { return _league_list; }
        }

        /// <summary>
        /// The ids are not packed, so each one is written with its own field-3 tag: the three ids
        /// 5, 6 and 7 take six bytes, 0x18 0x05 0x18 0x06 0x18 0x07. Like league_list, this list is
        /// never null.
        /// </summary>
        private readonly List<uint> _apply_list = new List<uint>();
        [ProtoMember(3, Name = @"apply_list", DataFormat = DataFormat.TwosComplement)]
        public List<uint> apply_list
        {
            get { return _apply_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
