/*
 * Sends one buy-and-use action as a protobuf-net message with five required fields. It has the
 * same shape as the item shop purchase message, except that tag 4 is a signed usenum in place of
 * an unsigned buy count. The properties only store and return values, and no range is checked
 * before serialization.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Buys an item from the shop and uses it.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_buyitem_use_request")]
    public class c2s_buyitem_use_request : IExtensible
    {
        private int _order_number;

        [ProtoMember(1, IsRequired = true, Name = @"order_number", DataFormat = DataFormat.TwosComplement)]
        public int order_number
        {
            get { return _order_number; }
            set { _order_number = value; }
        }

        private int _costs_type;

        [ProtoMember(2, IsRequired = true, Name = @"costs_type", DataFormat = DataFormat.TwosComplement)]
        public int costs_type
        {
            get { return _costs_type; }
            set { _costs_type = value; }
        }

        private uint _item_id;

        [ProtoMember(3, IsRequired = true, Name = @"item_id", DataFormat = DataFormat.TwosComplement)]
        public uint item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }

        private int _usenum;

        /// <summary>
        /// TwosComplement writes a plain varint, so a usenum of 3 takes one byte, while any
        /// negative value is sign-extended to ten bytes.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"usenum", DataFormat = DataFormat.TwosComplement)]
        public int usenum
        {
            get { return _usenum; }
            set { _usenum = value; }
        }

        private string _param;

        [ProtoMember(5, IsRequired = true, Name = @"param", DataFormat = DataFormat.Default)]
        public string param
        {
            get { return _param; }
            set { _param = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
