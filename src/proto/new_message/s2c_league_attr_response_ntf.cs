/*
 * Notification message for protobuf-net giving an alliance id at field 1 and a repeated field 2 of
 * attr_info records.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_league_attr_response_ntf")]
    public class s2c_league_attr_response_ntf : IExtensible
    {
        private uint _league_id;

        [ProtoMember(1, IsRequired = true, Name = @"league_id", DataFormat = DataFormat.TwosComplement)]
        public uint league_id
        {
            get { return _league_id; }
            set { _league_id = value; }
        }

        /// <summary>
        /// The list is never null; a message with no field-2 records decodes to an empty list.
        /// </summary>
        private readonly List<attr_info> _attr = new List<attr_info>();

        [ProtoMember(2, Name = @"attr", DataFormat = DataFormat.Default)]
        public List<attr_info> attr
        {
            get { return _attr; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
