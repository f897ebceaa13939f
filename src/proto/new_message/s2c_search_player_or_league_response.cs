/*
 * Delivers a search page in which type is sent beside two optional sub-messages, player_list and
 * league_list, either of which may be absent. error_code and is_last are required and always
 * written.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// One page of search results; is_last is set on the last page.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_search_player_or_league_response")]
    public class s2c_search_player_or_league_response : IExtensible
    {
        private uint _error_code;
        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        private int _type;
        /// <summary>
        /// type is a plain int; the code does not tie its value to which of player_list or
        /// league_list is filled, so test both for null.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private SearchPlayerList _player_list;
        /// <summary>
        /// Optional: left null, it adds no bytes; when set, it is written as a length-prefixed
        /// sub-message with the key byte 1A.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"player_list", DataFormat = DataFormat.Default)]
        public SearchPlayerList player_list
        {
            get { return _player_list; }
            set { _player_list = value; }
        }

        private SearchLeagueList _league_list;
        /// <summary>
        /// Same rule as player_list, under field 4 with the key byte 22.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = @"league_list", DataFormat = DataFormat.Default)]
        public SearchLeagueList league_list
        {
            get { return _league_list; }
            set { _league_list = value; }
        }

        private bool _is_last;
        /// <summary>
        /// Required, so false still goes out as 28 00.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"is_last", DataFormat = DataFormat.Default)]
        public bool is_last
        {
            get { return _is_last; }
            set { _is_last = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
