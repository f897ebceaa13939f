/*
 * Answer to a group-shop request: a signed errcode and an optional LeagueShopInfo record block.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_league_group_shop_response")]
    public class s2c_league_group_shop_response : IExtensible
    {
        private int _errcode;

        [ProtoMember(1, IsRequired = true, Name = @"errcode", DataFormat = DataFormat.TwosComplement)]
        public int errcode
        {
            get { return _errcode; }
            set { _errcode = value; }
        }

        /// <summary>
        /// Null until field 2 is decoded or assigned, and left off the wire while null because it
        /// is optional.
        /// </summary>
        private LeagueShopInfo _gpshopRecords;

        [ProtoMember(2, IsRequired = false, Name = @"gpshopRecords", DataFormat = DataFormat.Default)]
        public LeagueShopInfo gpshopRecords
        {
            get { return _gpshopRecords; }
            set { _gpshopRecords = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
