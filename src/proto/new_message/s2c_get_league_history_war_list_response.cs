/*
 * Reply message for protobuf-net holding a required error code at field 1 and a repeated field 2
 * of HistoryWarInfo records, one per past war.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The past wars of the alliance.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_get_league_history_war_list_response")]
    public class s2c_get_league_history_war_list_response : IExtensible
    {
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// A reply with no wars still yields an empty list rather than null, because the list
        /// exists from construction and decoding only appends to it.
        /// </summary>
        private readonly List<HistoryWarInfo> _war_list = new List<HistoryWarInfo>();

        [ProtoMember(2, Name = @"war_list", DataFormat = DataFormat.Default)]
        public List<HistoryWarInfo> war_list
        {
            get { return _war_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
