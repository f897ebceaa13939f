/*
 * Carries the reply to an item purchase as three required unsigned varint fields. protobuf-net
 * writes required members even when they hold zero, so a reply with buynum of zero still puts that
 * field on the wire.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Answer to c2s_buy_item_request: the item and how many were bought.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_buy_item_response")]
    public class s2c_buy_item_response : IExtensible
    {
        private uint _error_code;
        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        private uint _item_id;
        [ProtoMember(2, IsRequired = true, Name = @"item_id", DataFormat = DataFormat.TwosComplement)]
        public uint item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }

        /// <summary>
        /// buynum is unsigned, so a count can never arrive negative, and values up to 2^32-1 fit.
        /// </summary>
        private uint _buynum;
        [ProtoMember(3, IsRequired = true, Name = @"buynum", DataFormat = DataFormat.TwosComplement)]
        public uint buynum
        {
            get { return _buynum; }
            set { _buynum = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
