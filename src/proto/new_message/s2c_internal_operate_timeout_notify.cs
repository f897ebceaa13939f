/*
 * Notification message for protobuf-net naming a building operation type, a building config id, a
 * position index and a city id, all required varints at fields 1 to 4.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// A city time queue has run out.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_internal_operate_timeout_notify")]
    public class s2c_internal_operate_timeout_notify : IExtensible
    {
        private int _building_operate_type;

        [ProtoMember(1, IsRequired = true, Name = @"building_operate_type", DataFormat = DataFormat.TwosComplement)]
        public int building_operate_type
        {
            get { return _building_operate_type; }
            set { _building_operate_type = value; }
        }

        private uint _building_config_id;

        [ProtoMember(2, IsRequired = true, Name = @"building_config_id", DataFormat = DataFormat.TwosComplement)]
        public uint building_config_id
        {
            get { return _building_config_id; }
            set { _building_config_id = value; }
        }

        /// <summary>
        /// pos_index is signed and passed on unchecked, so a negative index can reach whatever code
        /// uses it.
        /// </summary>
        private int _pos_index;

        [ProtoMember(3, IsRequired = true, Name = @"pos_index", DataFormat = DataFormat.TwosComplement)]
        public int pos_index
        {
            get { return _pos_index; }
            set { _pos_index = value; }
        }

        /// <summary>
        /// city_id is field 4 here but field 1 in the time-change notification, so the two messages
        /// have different layouts and cannot be decoded as one another.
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
