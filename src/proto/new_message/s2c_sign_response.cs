/*
 * Holds one unsigned error_code for a sign-in attempt.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Whether today's sign-in went through.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_sign_response")]
    public class s2c_sign_response : IExtensible
    {
        private uint _error_code;

        /// <summary>
        /// Required, so protobuf-net writes it on every send; a zero value is the two bytes 08 00.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
