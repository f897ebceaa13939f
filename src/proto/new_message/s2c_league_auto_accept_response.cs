/*
 * Reply message for protobuf-net with an unsigned error code and a signed auto_accept value, both
 * required varints at fields 1 and 2.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The acceptance setting now in force.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_league_auto_accept_response")]
    public class s2c_league_auto_accept_response : IExtensible
    {
        private uint _error_code;
        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// auto_accept is an int rather than a bool, so values other than 0 and 1 pass through this
        /// class unchanged.
        /// </summary>
        private int _auto_accept;
        [ProtoMember(2, IsRequired = true, Name = @"auto_accept", DataFormat = DataFormat.TwosComplement)]
        public int auto_accept
        {
            get { return _auto_accept; }
            set { _auto_accept = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
