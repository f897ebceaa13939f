/*
 * Protobuf-net message holding only a list of league_war_record_info entries under tag 1, with no
 * result code.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_league_war_record_response")]
    public class s2c_league_war_record_response : IExtensible
    {
        /// <summary>
        /// Readonly and built up front, so record_list is never null. A reader appends each
        /// incoming entry in wire order.
        /// </summary>
        private readonly List<league_war_record_info> _record_list = new List<league_war_record_info>();

        [ProtoMember(1, Name = @"record_list", DataFormat = DataFormat.Default)]
        public List<league_war_record_info> record_list
        {
            get { return _record_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
