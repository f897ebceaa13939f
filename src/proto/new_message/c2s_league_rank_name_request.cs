/*
 * Sends a league id, a rank level and a new rank name under tags 1 to 3. All three are required
 * and stored without checks.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Renames one rank (1 to 5) of the alliance.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_league_rank_name_request")]
    public class c2s_league_rank_name_request : IExtensible
    {
        private uint _league_id;
        [ProtoMember(1, IsRequired = true, Name = @"league_id", DataFormat = DataFormat.TwosComplement)]
        public uint league_id
        {
            get { return _league_id; }
            set { _league_id = value; }
        }

        /// <summary>
        /// The level is not range-checked here: any int, including 0 or a negative, is accepted and
        /// sent, and a negative takes ten bytes on the wire.
        /// </summary>
        private int _rank_level;
        [ProtoMember(2, IsRequired = true, Name = @"rank_level", DataFormat = DataFormat.TwosComplement)]
        public int rank_level
        {
            get { return _rank_level; }
            set { _rank_level = value; }
        }

        /// <summary>
        /// Defaults to an empty string, so leaving it unset sends an empty name rather than no
        /// field.
        /// </summary>
        private string _rank_name = "";
        [ProtoMember(3, IsRequired = true, Name = @"rank_name", DataFormat = DataFormat.Default)]
        public string rank_name
        {
            get { return _rank_name; }
            set { _rank_name = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
