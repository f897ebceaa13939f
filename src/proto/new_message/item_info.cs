/*
 * Pairs an item id with a count as a protobuf-net message whose two unsigned fields are required
 * and always written, zero included.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// An item the player owns and how many.
    /// </summary>
    [Serializable, ProtoContract(Name = @"item_info")]
    public class item_info : IExtensible
    {
        private uint _item_id;
        [ProtoMember(1, IsRequired = true, Name = @"item_id", DataFormat = DataFormat.TwosComplement)]
        public uint item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }

        /// <summary>
        /// Being unsigned, the count can't carry a negative amount; subtracting below zero in C#
        /// wraps around unless checked arithmetic is used.
        /// </summary>
        private uint _item_count;
        [ProtoMember(2, IsRequired = true, Name = @"item_count", DataFormat = DataFormat.TwosComplement)]
        public uint item_count
        {
            get { return _item_count; }
            set { _item_count = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
