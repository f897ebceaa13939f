/*
 * Reports the caller's order_rank, a signed int, for one OrederType.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_self_order_rank_response")]
    public class s2c_self_order_rank_response : IExtensible
    {
        private int _order_rank;

        [ProtoMember(1, IsRequired = true, Name = @"order_rank", DataFormat = DataFormat.TwosComplement)]
        public int order_rank
        {
            get { return _order_rank; }
            set { _order_rank = value; }
        }

        private OrederType _order_type;

        /// <summary>
        /// The OrederType value goes out as a varint under field 2; it is required, so it is sent
        /// even when its value is 0.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"order_type", DataFormat = DataFormat.TwosComplement)]
        public OrederType order_type
        {
            get { return _order_type; }
            set { _order_type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
