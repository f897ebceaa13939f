/*
 * Pairs a city id with a signed attribute type code in two required protobuf-net varint fields.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for the bonuses on a resource.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_attribute_addition_request")]
    public class c2s_attribute_addition_request : IExtensible
    {
        private uint _city_id;

        [ProtoMember(1, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        /// <summary>
        /// attr_type is an int: a code of 3 is sent as 0x10 0x03, and a negative code takes ten
        /// bytes.
        /// </summary>
        private int _attr_type;

        [ProtoMember(2, IsRequired = true, Name = @"attr_type", DataFormat = DataFormat.TwosComplement)]
        public int attr_type
        {
            get { return _attr_type; }
            set { _attr_type = value; }
        }

        /// <summary>
        /// There is no extension object, so unknown tags are dropped when reading.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
