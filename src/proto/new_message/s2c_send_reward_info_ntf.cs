/*
 * Holds only a repeated list of Reward_Item_Data under field 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Rewards given to the player, to be shown.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_send_reward_info_ntf")]
    public class s2c_send_reward_info_ntf : IExtensible
    {
        /// <summary>
        /// Never null and empty by default; a message with no rewards serializes to zero bytes, and
        /// decoding appends items to this list.
        /// </summary>
        private readonly List<Reward_Item_Data> _item_list = new List<Reward_Item_Data>();

        [ProtoMember(1, Name = @"item_list", DataFormat = DataFormat.Default)]
        public List<Reward_Item_Data> item_list
        {
            get { return _item_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
