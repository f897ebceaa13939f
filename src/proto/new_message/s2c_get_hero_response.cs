/*
 * Wraps a single repeated field of HeroInfo at tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The heroes of the player.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_get_hero_response")]
    public class s2c_get_hero_response : IExtensible
    {
        /// <summary>
        /// Get-only and never null; a reply with no heroes decodes to an empty list.
        /// </summary>
        private readonly List<HeroInfo> _heroList = new List<HeroInfo>();

        [ProtoMember(1, Name = @"heroList", DataFormat = DataFormat.Default)]
        public List<HeroInfo> heroList
        {
            get { return _heroList; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
