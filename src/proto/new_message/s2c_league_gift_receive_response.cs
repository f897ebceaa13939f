/*
 * Protobuf layout of the answer to opening a gift: the status is in field 1, the gift's 64-bit
 * this_id in field 2, and the rewards in repeated field 3.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The gift opened and what it gave.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_league_gift_receive_response")]
    public class s2c_league_gift_receive_response : IExtensible
    {
        private uint _error_code;
        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// A signed long in plain varint form. Ids up to long.MaxValue round-trip, and a negative
        /// id takes ten bytes.
        /// </summary>
        private long _this_id;
        [ProtoMember(2, IsRequired = true, Name = @"this_id", DataFormat = DataFormat.TwosComplement)]
        public long this_id
        {
            get { return _this_id; }
            set { _this_id = value; }
        }

        /// <summary>
        /// Readonly list filled through the getter while decoding; it is empty when no items are
        /// sent.
        /// </summary>
        private readonly List<Reward_Item_Data> _item_list = new List<Reward_Item_Data>();
        [ProtoMember(3, Name = @"item_list", DataFormat = DataFormat.Default)]
        public List<Reward_Item_Data> item_list
        {
            get { return _item_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
