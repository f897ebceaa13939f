/*
 * Pairs a required city_id at tag 1 with a repeated list of AttrData at tag 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// How attributes of a city are made up.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_get_attr_comprise_response")]
    public class s2c_get_attr_comprise_response : IExtensible
    {
        private uint _city_id;

        [ProtoMember(1, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        /// <summary>
        /// Readonly and created empty; protobuf-net appends decoded entries to it, so a reply with
        /// no attributes yields an empty list, never null.
        /// </summary>
        private readonly List<AttrData> _attr_list = new List<AttrData>();

        [ProtoMember(2, Name = @"attr_list", DataFormat = DataFormat.Default)]
        public List<AttrData> attr_list
        {
            get { return _attr_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
