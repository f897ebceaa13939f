/*
 * Reply message for protobuf-net with an unsigned error code at field 1 and a repeated field 2 of
 * AllianceBarracksInfo records.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The troops in the alliance barracks, one entry per arms id.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_league_barracks_response")]
    public class s2c_league_barracks_response : IExtensible
    {
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// The one-entry-per-arms-id rule is not enforced here: the list keeps every decoded
        /// record, duplicates included, in wire order.
        /// </summary>
        private readonly List<AllianceBarracksInfo> _barracks_list = new List<AllianceBarracksInfo>();

        [ProtoMember(2, Name = @"barracks_list", DataFormat = DataFormat.Default)]
        public List<AllianceBarracksInfo> barracks_list
        {
            get { return _barracks_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
