/*
 * Serializes one relic record with three required fields, two unsigned ids and a signed end_time,
 * each stored and returned unchanged.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// A relic owned by a city: instance id, config id and the server time it ends.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CityRelicInfo")]
    public class CityRelicInfo : IExtensible
    {
        /// <summary>
        /// this_id tells apart instances that share the same relic_id, so two relics with one
        /// config can appear side by side.
        /// </summary>
        private uint _this_id;
        [ProtoMember(1, IsRequired = true, Name = @"this_id", DataFormat = DataFormat.TwosComplement)]
        public uint this_id
        {
            get { return _this_id; }
            set { _this_id = value; }
        }

        private uint _relic_id;
        [ProtoMember(2, IsRequired = true, Name = @"relic_id", DataFormat = DataFormat.TwosComplement)]
        public uint relic_id
        {
            get { return _relic_id; }
            set { _relic_id = value; }
        }

        /// <summary>
        /// end_time is a signed int sent as a TwosComplement varint, so a negative value would take
        /// ten bytes.
        /// </summary>
        private int _end_time;
        [ProtoMember(3, IsRequired = true, Name = @"end_time", DataFormat = DataFormat.TwosComplement)]
        public int end_time
        {
            get { return _end_time; }
            set { _end_time = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
