/*
 * Protobuf answer that names an item by item_id (field 1) and lists, in repeated field 2, the
 * LeaugeShopMemberInfo entries of its group buy. It has no status code field.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The members who joined the group buy of an item.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_league_group_shop_member_response")]
    public class s2c_league_group_shop_member_response : IExtensible
    {
        private uint _item_id;

        [ProtoMember(1, IsRequired = true, Name = @"item_id", DataFormat = DataFormat.TwosComplement)]
        public uint item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }

        /// <summary>
        /// Readonly and built up front, so member_list is empty, not null, when no members are
        /// sent. Decoding appends to it.
        /// </summary>
        private readonly List<LeaugeShopMemberInfo> _member_list = new List<LeaugeShopMemberInfo>();

        [ProtoMember(2, Name = @"member_list", DataFormat = DataFormat.Default)]
        public List<LeaugeShopMemberInfo> member_list
        {
            get { return _member_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
