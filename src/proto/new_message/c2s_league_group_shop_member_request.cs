using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for the members who joined the group buy of an item.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_league_group_shop_member_request")]
    public class c2s_league_group_shop_member_request : IExtensible
    {
        private uint _item_id;

        [ProtoMember(1, IsRequired = true, Name = @"item_id", DataFormat = DataFormat.TwosComplement)]
        public uint item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
