/*
 * Carries one player ranking row as a protobuf-net message of five required fields: the player's
 * name and icon, the league's name and tag, and a long score.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// One row of a player ranking.
    /// </summary>
    [Serializable, ProtoContract(Name = @"OrderPlayerData")]
    public class OrderPlayerData : IExtensible
    {
        private string _player_name = "";
        [ProtoMember(1, IsRequired = true, Name = @"player_name", DataFormat = DataFormat.Default)]
        public string player_name
        {
            get { return _player_name; }
            set { _player_name = value; }
        }

        /// <summary>
        /// player_icon is a signed int; a value such as 5 goes out as 0x10 0x05.
        /// </summary>
        private int _player_icon;
        [ProtoMember(2, IsRequired = true, Name = @"player_icon", DataFormat = DataFormat.TwosComplement)]
        public int player_icon
        {
            get { return _player_icon; }
            set { _player_icon = value; }
        }

        /// <summary>
        /// league_name and league_tag start empty, so an unfilled row still sends both fields, each
        /// as its key and a zero length: 0x1A 0x00 and 0x22 0x00.
        /// </summary>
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

        private long _scores;
        [ProtoMember(5, IsRequired = true, Name = @"scores", DataFormat = DataFormat.TwosComplement)]
        public long scores
        {
            get { return _scores; }
            set { _scores = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
