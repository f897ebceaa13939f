/*
 * Protobuf-net reply carrying a result code and a list of shop_item entries. The list has no
 * setter, so deserialization fills the list that was created with the object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_league_shop_buy_item_response")]
    public class s2c_league_shop_buy_item_response : IExtensible
    {
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// The list is created once and never replaced, so item_list is never null. With no items,
        /// nothing is written under tag 2 and a reader sees an empty list.
        /// </summary>
        private readonly List<shop_item> _item_list = new List<shop_item>();

        [ProtoMember(2, Name = @"item_list", DataFormat = DataFormat.Default)]
        public List<shop_item> item_list
        {
            get { return _item_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
