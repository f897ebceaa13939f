/*
 * Server answer to editing the alliance declaration: a status code and the declaration text.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The declaration now in force.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_league_edit_declar_response")]
    public class s2c_league_edit_declar_response : IExtensible
    {
        private uint _error_code;
        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// Starts as an empty string, so the property is non-null on a fresh object. Because field
        /// 2 is required, even an empty declaration is written, as tag 0x12 with length 0.
        /// </summary>
        private string _league_declar = "";
        [ProtoMember(2, IsRequired = true, Name = @"league_declar", DataFormat = DataFormat.Default)]
        public string league_declar
        {
            get { return _league_declar; }
            set { _league_declar = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
