/*
 * Carries three required varints: an unsigned error_code and two signed ints, sign_days and
 * today_signed.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Sign-in state: days signed and whether today is signed (1); also pushed.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_sign_config_response")]
    public class s2c_sign_config_response : IExtensible
    {
        private uint _error_code;
        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        private int _sign_days;
        /// <summary>
        /// sign_days is signed; a freshly constructed instance still sends 0 here, as 10 00.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"sign_days", DataFormat = DataFormat.TwosComplement)]
        public int sign_days
        {
            get { return _sign_days; }
            set { _sign_days = value; }
        }

        private int _today_signed;
        /// <summary>
        /// today_signed is an int, not a bool, so values other than 0 and 1 decode without error,
        /// and a check against 1 treats 2 the same as 0.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"today_signed", DataFormat = DataFormat.TwosComplement)]
        public int today_signed
        {
            get { return _today_signed; }
            set { _today_signed = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
