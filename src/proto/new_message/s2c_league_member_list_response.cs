/*
 * Answer with a status code, the league_id the list belongs to, and the members as repeated field
 * 3 of league_member_info.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Members of the alliance asked for.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_league_member_list_response")]
    public class s2c_league_member_list_response : IExtensible
    {
        private uint _error_code;
        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// A required uint, written as an unsigned varint even when 0.
        /// </summary>
        private uint _league_id;
        [ProtoMember(2, IsRequired = true, Name = @"league_id", DataFormat = DataFormat.TwosComplement)]
        public uint league_id
        {
            get { return _league_id; }
            set { _league_id = value; }
        }

        /// <summary>
        /// Readonly list that decoding appends to, holding one league_member_info per field-3 entry
        /// in wire order. It is empty, never null, when no members are listed.
        /// </summary>
        private readonly List<league_member_info> _member_list = new List<league_member_info>();
        [ProtoMember(3, Name = @"member_list", DataFormat = DataFormat.Default)]
        public List<league_member_info> member_list
        {
            get { return _member_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
