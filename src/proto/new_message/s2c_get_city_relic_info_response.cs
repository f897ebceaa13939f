/*
 * Pairs a required city_id with a repeated list of CityRelicInfo at tag 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The relics of a city.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_get_city_relic_info_response")]
    public class s2c_get_city_relic_info_response : IExtensible
    {
        /// <summary>
        /// Unsigned varint at tag 1, written even when zero since it is required.
        /// </summary>
        private uint _city_id;

        [ProtoMember(1, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        /// <summary>
        /// Readonly and created empty; protobuf-net adds each decoded CityRelicInfo to it, so a
        /// city without relics yields an empty list, not null.
        /// </summary>
        private readonly List<CityRelicInfo> _relic_list = new List<CityRelicInfo>();

        [ProtoMember(2, Name = @"relic_list", DataFormat = DataFormat.Default)]
        public List<CityRelicInfo> relic_list
        {
            get { return _relic_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
