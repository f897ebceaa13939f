/*
 * Names a city and lists attribute names. The city id is a required varint and the names form a
 * repeated string field.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks how attributes of a city are made up.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_get_attr_comprise_request")]
    public class c2s_get_attr_comprise_request : IExtensible
    {
        private uint _city_id;

        [ProtoMember(1, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        /// <summary>
        /// Readonly and created up front, so callers add names to this list rather than replacing
        /// it. An empty list writes nothing for tag 2.
        /// </summary>
        private readonly List<string> _attr_name = new List<string>();

        [ProtoMember(2, Name = @"attr_name", DataFormat = DataFormat.Default)]
        public List<string> attr_name
        {
            get { return _attr_name; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
