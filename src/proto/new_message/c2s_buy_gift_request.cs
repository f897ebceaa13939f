using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Buys a gift or gold package (payid) from the game server when no store SDK is there.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_buy_gift_request")]
    public class c2s_buy_gift_request : IExtensible
    {
        private uint _payid;
        [ProtoMember(1, IsRequired = true, Name = @"payid", DataFormat = DataFormat.TwosComplement)]
        public uint payid
        {
            get { return _payid; }
            set { _payid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
