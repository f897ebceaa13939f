/*
 * Reports, ahead of a resource trade, a fixed set of ten fields numbered 1 to 10, each marked
 * required, so protobuf-net writes every one of them even when it holds zero. The target is given
 * three ways at once, by role, city and kingdom, plus a separate grid x and y pair.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Terms of a resource transfer: tax, maximum, march time and the target.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_resource_trade_pre_response")]
    public class s2c_resource_trade_pre_response : IExtensible
    {
        private uint _error_code;

        /// <summary>
        /// error_code sits at field 1; the other nine fields are still written in full when it is
        /// non-zero, since required fields are always emitted.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        private uint _city_cess;

        /// <summary>
        /// city_cess is a plain uint; the code does not limit it to any percentage range.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"city_cess", DataFormat = DataFormat.TwosComplement)]
        public uint city_cess
        {
            get { return _city_cess; }
            set { _city_cess = value; }
        }

        private ulong _res_max;

        /// <summary>
        /// res_max is a ulong, unlike the uint fields around it, so it can carry values above
        /// 4294967295; as a varint it takes up to ten bytes.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"res_max", DataFormat = DataFormat.TwosComplement)]
        public ulong res_max
        {
            get { return _res_max; }
            set { _res_max = value; }
        }

        private uint _march_time;

        /// <summary>
        /// Unsigned and required, so a march_time of 0 is still sent, as 20 00.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"march_time", DataFormat = DataFormat.TwosComplement)]
        public uint march_time
        {
            get { return _march_time; }
            set { _march_time = value; }
        }

        private ulong _target_role_id;

        /// <summary>
        /// target_role_id is a 64-bit id, while target_city_id and target_kingdom beside it are
        /// 32-bit.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"target_role_id", DataFormat = DataFormat.TwosComplement)]
        public ulong target_role_id
        {
            get { return _target_role_id; }
            set { _target_role_id = value; }
        }

        private uint _target_city_id;

        [ProtoMember(6, IsRequired = true, Name = @"target_city_id", DataFormat = DataFormat.TwosComplement)]
        public uint target_city_id
        {
            get { return _target_city_id; }
            set { _target_city_id = value; }
        }

        private uint _target_kingdom;

        [ProtoMember(7, IsRequired = true, Name = @"target_kingdom", DataFormat = DataFormat.TwosComplement)]
        public uint target_kingdom
        {
            get { return _target_kingdom; }
            set { _target_kingdom = value; }
        }

        private uint _target_grid_x;

        /// <summary>
        /// The grid coordinates are unsigned, so a negative coordinate cannot be represented; they
        /// travel as two separate varint fields, 8 and 9.
        /// </summary>
        [ProtoMember(8, IsRequired = true, Name = @"target_grid_x", DataFormat = DataFormat.TwosComplement)]
        public uint target_grid_x
        {
            get { return _target_grid_x; }
            set { _target_grid_x = value; }
        }

        private uint _target_grid_y;

        [ProtoMember(9, IsRequired = true, Name = @"target_grid_y", DataFormat = DataFormat.TwosComplement)]
        public uint target_grid_y
        {
            get { return _target_grid_y; }
            set { _target_grid_y = value; }
        }

        private uint _march_type;

        /// <summary>
        /// march_type is a bare uint rather than an enum, so its value is not checked when
        /// decoding.
        /// </summary>
        [ProtoMember(10, IsRequired = true, Name = @"march_type", DataFormat = DataFormat.TwosComplement)]
        public uint march_type
        {
            get { return _march_type; }
            set { _march_type = value; }
        }

        /// <summary>
        /// Returning null gives protobuf-net no extension store, so fields in an incoming message
        /// with numbers outside 1 to 10 are not kept for re-serialization.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
