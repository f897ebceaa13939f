/*
 * Answers an attribute query with an error_code, two lists of attr_info and the city_id, at tags 1
 * to 4. attr_single and attr_total share the attr_info type but use separate tags, so on decode an
 * entry goes only to the list its tag names.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// City and building attributes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_get_city_build_attribute_response")]
    public class s2c_get_city_build_attribute_response : IExtensible
    {
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// Tag 2; both lists are readonly and start empty, so either may arrive empty while the
        /// other has entries.
        /// </summary>
        private readonly List<attr_info> _attr_single = new List<attr_info>();

        [ProtoMember(2, Name = @"attr_single", DataFormat = DataFormat.Default)]
        public List<attr_info> attr_single
        {
            get { return _attr_single; }
        }

        private readonly List<attr_info> _attr_total = new List<attr_info>();

        [ProtoMember(3, Name = @"attr_total", DataFormat = DataFormat.Default)]
        public List<attr_info> attr_total
        {
            get { return _attr_total; }
        }

        /// <summary>
        /// Required at tag 4, written even when zero.
        /// </summary>
        private uint _city_id;

        [ProtoMember(4, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
