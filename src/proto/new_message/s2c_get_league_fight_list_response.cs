/*
 * Answers the alliance fight query with an unsigned error_code and a repeated list of
 * LeagueFightInfo at tag 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The current fights of the alliance.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_get_league_fight_list_response")]
    public class s2c_get_league_fight_list_response : IExtensible
    {
        /// <summary>
        /// Required, so it is written even when zero.
        /// </summary>
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// Readonly and initially empty; each decoded LeagueFightInfo is appended, so a reply with
        /// no fights leaves an empty list, never null.
        /// </summary>
        private readonly List<LeagueFightInfo> _fight_list = new List<LeagueFightInfo>();

        [ProtoMember(2, Name = @"fight_list", DataFormat = DataFormat.Default)]
        public List<LeagueFightInfo> fight_list
        {
            get { return _fight_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
