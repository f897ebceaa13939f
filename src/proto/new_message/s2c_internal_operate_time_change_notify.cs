/*
 * Notification message for protobuf-net carrying a city id, a building operation type, a building
 * config id and the time left, each a required varint at fields 1 to 4.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The time left of a city time queue has changed.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_internal_operate_time_change_notify")]
    public class s2c_internal_operate_time_change_notify : IExtensible
    {
        private uint _city_id;

        [ProtoMember(1, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        /// <summary>
        /// building_operate_type is signed and building_config_id unsigned; both are varints, and a
        /// negative type would cost ten bytes.
        /// </summary>
        private int _building_operate_type;

        [ProtoMember(2, IsRequired = true, Name = @"building_operate_type", DataFormat = DataFormat.TwosComplement)]
        public int building_operate_type
        {
            get { return _building_operate_type; }
            set { _building_operate_type = value; }
        }

        private uint _building_config_id;

        [ProtoMember(3, IsRequired = true, Name = @"building_config_id", DataFormat = DataFormat.TwosComplement)]
        public uint building_config_id
        {
            get { return _building_config_id; }
            set { _building_config_id = value; }
        }

        /// <summary>
        /// left_time is a plain int; this class does no unit conversion or range check, so a zero
        /// or negative value passes through unchanged.
        /// </summary>
        private int _left_time;

        [ProtoMember(4, IsRequired = true, Name = @"left_time", DataFormat = DataFormat.TwosComplement)]
        public int left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
