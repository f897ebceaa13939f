/*
 * Holds the reply to an order with six required fields: error_code, config_id and city_id as
 * unsigned varints, and op_id, cost_time and count as signed ones. Each is written even when zero,
 * so all six tags always appear in the encoded message.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Troops or traps being trained or built.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_create_fire_army_trap_response")]
    public class s2c_create_fire_army_trap_response : IExtensible
    {
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// op_id is signed, so any negative value set here is sent as a ten-byte varint rather than
        /// a short one.
        /// </summary>
        private int _op_id;

        [ProtoMember(2, IsRequired = true, Name = @"op_id", DataFormat = DataFormat.TwosComplement)]
        public int op_id
        {
            get { return _op_id; }
            set { _op_id = value; }
        }

        private uint _config_id;

        [ProtoMember(3, IsRequired = true, Name = @"config_id", DataFormat = DataFormat.TwosComplement)]
        public uint config_id
        {
            get { return _config_id; }
            set { _config_id = value; }
        }

        private uint _city_id;

        [ProtoMember(4, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        /// <summary>
        /// A signed int; this class fixes no unit for it.
        /// </summary>
        private int _cost_time;

        [ProtoMember(5, IsRequired = true, Name = @"cost_time", DataFormat = DataFormat.TwosComplement)]
        public int cost_time
        {
            get { return _cost_time; }
            set { _cost_time = value; }
        }

        /// <summary>
        /// count is an int, so this class itself puts no floor of zero on it.
        /// </summary>
        private int _count;

        [ProtoMember(6, IsRequired = true, Name = @"count", DataFormat = DataFormat.TwosComplement)]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
