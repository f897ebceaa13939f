/*
 * Carries one league ranking row: two required strings, an optional flag message and a required
 * long score, as protobuf-net fields 1 to 4.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// One row of a league ranking.
    /// </summary>
    [Serializable, ProtoContract(Name = @"OrderLeagueData")]
    public class OrderLeagueData : IExtensible
    {
        private string _league_name = "";
        [ProtoMember(1, IsRequired = true, Name = @"league_name", DataFormat = DataFormat.Default)]
        public string league_name
        {
            get { return _league_name; }
            set { _league_name = value; }
        }

        private string _leader_name = "";
        [ProtoMember(2, IsRequired = true, Name = @"leader_name", DataFormat = DataFormat.Default)]
        public string leader_name
        {
            get { return _leader_name; }
            set { _leader_name = value; }
        }

        /// <summary>
        /// flag_info is the only optional field and stays null when the sender omits it, so a row
        /// can arrive with names and a score but no flag.
        /// </summary>
        private league_flag_info _flag_info;
        [ProtoMember(3, IsRequired = false, Name = @"flag_info", DataFormat = DataFormat.Default)]
        public league_flag_info flag_info
        {
            get { return _flag_info; }
            set { _flag_info = value; }
        }

        /// <summary>
        /// scores is written even when zero; 127 fits in one varint byte, while 128 needs two.
        /// </summary>
        private long _scores;
        [ProtoMember(4, IsRequired = true, Name = @"scores", DataFormat = DataFormat.TwosComplement)]
        public long scores
        {
            get { return _scores; }
            set { _scores = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
