/*
 * Answer to changing the alliance language: a status code and the language as a signed int in
 * field 2.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The language now in force.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_league_language_response")]
    public class s2c_league_language_response : IExtensible
    {
        private uint _error_code;
        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// Sent as a plain varint and required, so a language of 0 is written as bytes 0x10 0x00
        /// rather than omitted.
        /// </summary>
        private int _language;
        [ProtoMember(2, IsRequired = true, Name = @"language", DataFormat = DataFormat.TwosComplement)]
        public int language
        {
            get { return _language; }
            set { _language = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
