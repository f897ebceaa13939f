/*
 * Reply message for protobuf-net with an unsigned error code and a signed help_left_time, both
 * required varints at fields 1 and 2.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Seconds until card help can be asked again; also pushed.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_get_replace_card_help_response")]
    public class s2c_get_replace_card_help_response : IExtensible
    {
        private uint _error_code;
        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// Signed int, so a negative value would encode as a ten-byte varint; a zero is still
        /// written because the field is required.
        /// </summary>
        private int _help_left_time;
        [ProtoMember(2, IsRequired = true, Name = @"help_left_time", DataFormat = DataFormat.TwosComplement)]
        public int help_left_time
        {
            get { return _help_left_time; }
            set { _help_left_time = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
