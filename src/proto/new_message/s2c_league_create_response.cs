/*
 * Server answer to founding an alliance: a status code plus, when present, the new alliance's
 * league_base_info_ex.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Full info of the alliance founded.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_league_create_response")]
    public class s2c_league_create_response : IExtensible
    {
        private uint _error_code;
        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// Set to null explicitly. Field 2 is optional, so the property stays null whenever the
        /// server omits it, and callers must check it before reading the alliance details.
        /// </summary>
        private league_base_info_ex _league_info = null;
        [ProtoMember(2, IsRequired = false, Name = @"league_info", DataFormat = DataFormat.Default)]
        public league_base_info_ex league_info
        {
            get { return _league_info; }
            set { _league_info = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
