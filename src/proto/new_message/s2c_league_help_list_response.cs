/*
 * Answer carrying a status code and, in repeated field 2, one league_help_info per timer.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The timers the player can help.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_league_help_list_response")]
    public class s2c_league_help_list_response : IExtensible
    {
        private uint _error_code;
        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// Getter-only list: protobuf-net appends each decoded league_help_info here, and a reply
        /// with no timers leaves it empty rather than null. Callers can clear it or add to it but
        /// cannot replace it.
        /// </summary>
        private readonly List<league_help_info> _help_list = new List<league_help_info>();
        [ProtoMember(2, Name = @"help_list", DataFormat = DataFormat.Default)]
        public List<league_help_info> help_list
        {
            get { return _help_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
