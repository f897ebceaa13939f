/*
 * One-field protobuf message holding an OrederType value, which protobuf-net writes under tag 1 as
 * the varint of the enum's number, even when that number is zero.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_self_order_rank_request")]
    public class c2s_self_order_rank_request : IExtensible
    {
        private OrederType _order_type;

        [ProtoMember(1, IsRequired = true, Name = @"order_type", DataFormat = DataFormat.TwosComplement)]
        public OrederType order_type
        {
            get { return _order_type; }
            set { _order_type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
