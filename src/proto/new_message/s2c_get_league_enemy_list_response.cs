/*
 * Answers the hostile alliance query with an unsigned error_code and a repeated list of
 * EnemyLeagueInfo at tag 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The hostile alliances.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_get_league_enemy_list_response")]
    public class s2c_get_league_enemy_list_response : IExtensible
    {
        /// <summary>
        /// Required, so it is written even when zero.
        /// </summary>
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// Readonly and initially empty; each decoded EnemyLeagueInfo is appended, so no hostile
        /// alliances means an empty list, never null.
        /// </summary>
        private readonly List<EnemyLeagueInfo> _enemy_list = new List<EnemyLeagueInfo>();

        [ProtoMember(2, Name = @"enemy_list", DataFormat = DataFormat.Default)]
        public List<EnemyLeagueInfo> enemy_list
        {
            get { return _enemy_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
