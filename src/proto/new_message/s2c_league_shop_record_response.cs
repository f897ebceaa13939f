/*
 * Protobuf-net message giving a signed shop_type and a list of ShopRecord entries. It has no error
 * code field; the list is getter-only and filled in place on read.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_league_shop_record_response")]
    public class s2c_league_shop_record_response : IExtensible
    {
        /// <summary>
        /// Signed int sent as a plain varint: 3 takes one byte, while -1 takes ten, because
        /// TwosComplement does not zigzag-encode.
        /// </summary>
        private int _shop_type;

        [ProtoMember(1, IsRequired = true, Name = @"shop_type", DataFormat = DataFormat.TwosComplement)]
        public int shop_type
        {
            get { return _shop_type; }
            set { _shop_type = value; }
        }

        private readonly List<ShopRecord> _shopRecords = new List<ShopRecord>();

        [ProtoMember(2, Name = @"shopRecords", DataFormat = DataFormat.Default)]
        public List<ShopRecord> shopRecords
        {
            get { return _shopRecords; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
