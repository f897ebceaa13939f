/*
 * Holds the server's answer to a gift purchase: a signed error_id under tag 1 and payid under tag
 * 2. Both are required, so both are written even when zero.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Result of a purchase.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_buy_gift_response_notify")]
    public class s2c_buy_gift_response_notify : IExtensible
    {
        private int _error_id;

        [ProtoMember(1, IsRequired = true, Name = @"error_id", DataFormat = DataFormat.TwosComplement)]
        public int error_id
        {
            get { return _error_id; }
            set { _error_id = value; }
        }

        private uint _payid;

        [ProtoMember(2, IsRequired = true, Name = @"payid", DataFormat = DataFormat.TwosComplement)]
        public uint payid
        {
            get { return _payid; }
            set { _payid = value; }
        }

        /// <summary>
        /// Returns no extension store, so fields with tags not declared here are not kept.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
