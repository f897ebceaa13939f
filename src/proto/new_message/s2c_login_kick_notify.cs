using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The player is logged out by the server: reason 0 logged in elsewhere, 1 server restart.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_login_kick_notify")]
    public class s2c_login_kick_notify : IExtensible
    {
        private int _reason;

        [ProtoMember(1, IsRequired = true, Name = @"reason", DataFormat = DataFormat.TwosComplement)]
        public int reason
        {
            get { return _reason; }
            set { _reason = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
