/*
 * Protobuf-net message of five required fields: two 64-bit role ids, followed by a target city id,
 * a resource type and a resource option city id as 32-bit unsigned values. The setters only store
 * values, so matching ids or out-of-range types are not rejected in this class.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for the terms of sending resources to another player's city.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_resource_trade_pre_request")]
    public class c2s_resource_trade_pre_request : IExtensible
    {
        private ulong _role_id;

        [ProtoMember(1, IsRequired = true, Name = @"role_id", DataFormat = DataFormat.TwosComplement)]
        public ulong role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }

        /// <summary>
        /// Both role ids are ulong varints, at tags 1 and 2. The sender's own id travels in the
        /// message rather than being implied.
        /// </summary>
        private ulong _target_role_id;

        [ProtoMember(2, IsRequired = true, Name = @"target_role_id", DataFormat = DataFormat.TwosComplement)]
        public ulong target_role_id
        {
            get { return _target_role_id; }
            set { _target_role_id = value; }
        }

        private uint _target_city_id;

        [ProtoMember(3, IsRequired = true, Name = @"target_city_id", DataFormat = DataFormat.TwosComplement)]
        public uint target_city_id
        {
            get { return _target_city_id; }
            set { _target_city_id = value; }
        }

        /// <summary>
        /// The resource type is a bare unsigned number rather than a typed value, so any value from
        /// 0 to 4294967295 is accepted.
        /// </summary>
        private uint _resource_type;

        [ProtoMember(4, IsRequired = true, Name = @"resource_type", DataFormat = DataFormat.TwosComplement)]
        public uint resource_type
        {
            get { return _resource_type; }
            set { _resource_type = value; }
        }

        private uint _resource_option_city_id;

        [ProtoMember(5, IsRequired = true, Name = @"resource_option_city_id", DataFormat = DataFormat.TwosComplement)]
        public uint resource_option_city_id
        {
            get { return _resource_option_city_id; }
            set { _resource_option_city_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
