/*
 * Wraps a repeated reward_info field at tag 1. An empty list writes no bytes at all.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// A list of reward items.
    /// </summary>
    [Serializable, ProtoContract(Name = @"reward_info_list")]
    public class reward_info_list : IExtensible
    {
        /// <summary>
        /// Read-only and built once, so it is never null, and entries are added to this instance
        /// rather than replaced with a new list.
        /// </summary>
        private readonly List<reward_info> _reward_list = new List<reward_info>();

        [ProtoMember(1, Name = @"reward_list", DataFormat = DataFormat.Default)]
        public List<reward_info> reward_list
        {
            get { return _reward_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
