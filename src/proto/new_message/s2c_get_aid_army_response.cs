/*
 * Wraps one repeated field of PlayerAidArmy entries at tag 1, grouping the aid troops per player.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Aid troops stationed in a castle, by player.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_get_aid_army_response")]
    public class s2c_get_aid_army_response : IExtensible
    {
        /// <summary>
        /// Get-only and never null; an empty list means no aid entries were sent.
        /// </summary>
        private readonly List<PlayerAidArmy> _player_aid_list = new List<PlayerAidArmy>();

        [ProtoMember(1, Name = @"player_aid_list", DataFormat = DataFormat.Default)]
        public List<PlayerAidArmy> player_aid_list
        {
            get { return _player_aid_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
