/*
 * Starts technology research by sending a city id, a tech position and a tech id as three required
 * unsigned protobuf-net fields.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Starts research of a technology.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_develop_technology_request")]
    public class c2s_develop_technology_request : IExtensible
    {
        private uint _city_id;

        [ProtoMember(1, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        private uint _tech_position;

        /// <summary>
        /// tech_position is unsigned, so it cannot carry a negative slot value.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"tech_position", DataFormat = DataFormat.TwosComplement)]
        public uint tech_position
        {
            get { return _tech_position; }
            set { _tech_position = value; }
        }

        private uint _tech_id;

        /// <summary>
        /// A tech_id of 300 goes out as key 0x18 followed by 0xAC 0x02. A tech_id of 0 is still
        /// written, because the field is required.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"tech_id", DataFormat = DataFormat.TwosComplement)]
        public uint tech_id
        {
            get { return _tech_id; }
            set { _tech_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
