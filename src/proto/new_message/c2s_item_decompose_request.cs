/*
 * Identifies an item by type text and id and gives a count, in required fields 1 to 3, laid out as
 * in c2s_item_composite_request.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Breaks down an item.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_item_decompose_request")]
    public class c2s_item_decompose_request : IExtensible
    {
        /// <summary>
        /// Starts null; a five-character type costs seven bytes with its key and length byte.
        /// </summary>
        private string _item_type;

        [ProtoMember(1, IsRequired = true, Name = @"item_type", DataFormat = DataFormat.Default)]
        public string item_type
        {
            get { return _item_type; }
            set { _item_type = value; }
        }

        private uint _item_id;

        [ProtoMember(2, IsRequired = true, Name = @"item_id", DataFormat = DataFormat.TwosComplement)]
        public uint item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }

        /// <summary>
        /// Unsigned count, so it cannot be negative; a count of 200 takes two varint bytes.
        /// </summary>
        private uint _item_num;

        [ProtoMember(3, IsRequired = true, Name = @"item_num", DataFormat = DataFormat.TwosComplement)]
        public uint item_num
        {
            get { return _item_num; }
            set { _item_num = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
