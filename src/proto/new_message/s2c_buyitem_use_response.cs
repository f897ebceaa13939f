/*
 * Carries the result of a buy-and-use action as an unsigned error_code and the item_id, tagged 1
 * and 2.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Result of buying and using an item.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_buyitem_use_response")]
    public class s2c_buyitem_use_response : IExtensible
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
        /// The serializer gets no extension object back, so unknown tags from a sender are dropped
        /// rather than stored on this instance.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
