/*
 * Reply message decoded by protobuf-net: a required error code at field 1 and a repeated field 2
 * of EnemyLeagueInfo alliance records.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The friendly alliances.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_get_league_friend_list_response")]
    public class s2c_get_league_friend_list_response : IExtensible
    {
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// Created once and never reassigned, so the getter never returns null; with no setter,
        /// protobuf-net adds each decoded field-2 entry to this list.
        /// </summary>
        private readonly List<EnemyLeagueInfo> _friend_list = new List<EnemyLeagueInfo>();

        [ProtoMember(2, Name = @"friend_list", DataFormat = DataFormat.Default)]
        public List<EnemyLeagueInfo> friend_list
        {
            get { return _friend_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
