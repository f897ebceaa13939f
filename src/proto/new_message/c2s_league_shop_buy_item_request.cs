/*
 * Asks to buy a count of one item, sending the item id and the count under tags 1 and 2.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_league_shop_buy_item_request")]
    public class c2s_league_shop_buy_item_request : IExtensible
    {
        private uint _item_id;

        [ProtoMember(1, IsRequired = true, Name = @"item_id", DataFormat = DataFormat.TwosComplement)]
        public uint item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }

        /// <summary>
        /// A signed count with no lower bound here; zero or a negative number would be serialized
        /// as given.
        /// </summary>
        private int _item_count;

        [ProtoMember(2, IsRequired = true, Name = @"item_count", DataFormat = DataFormat.TwosComplement)]
        public int item_count
        {
            get { return _item_count; }
            set { _item_count = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
