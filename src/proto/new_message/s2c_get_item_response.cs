/*
 * Returns an unsigned error_code, the item type code as a uint and a repeated list of item_info at
 * tag 3.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The player's items of one ItemMgr.ItemType; the list replaces what the client held for that
    /// type.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_get_item_response")]
    public class s2c_get_item_response : IExtensible
    {
        private uint _error_code;
        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// Unsigned varint at tag 2, required, so it is written even when zero.
        /// </summary>
        private uint _type;
        [ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Readonly and created empty; decoding appends each item_info, so merging a second reply
        /// into the same instance would add to this list, not replace it.
        /// </summary>
        private readonly List<item_info> _item_list = new List<item_info>();
        [ProtoMember(3, Name = @"item_list", DataFormat = DataFormat.Default)]
        public List<item_info> item_list
        {
            get { return _item_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
