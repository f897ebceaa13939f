/*
 * Sends one troop or trap order for a city as six required protobuf-net fields: the city, a config
 * id, a count, a position index, a time value and an operation id. Every field except city_id is a
 * signed int. Each property is a plain pass-through, so no range is enforced before sending.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Trains troops or builds traps.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_create_fire_army_trap_request")]
    public class c2s_create_fire_army_trap_request : IExtensible
    {
        private uint _city_id;

        [ProtoMember(1, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        private int _config_id;

        [ProtoMember(2, IsRequired = true, Name = @"config_id", DataFormat = DataFormat.TwosComplement)]
        public int config_id
        {
            get { return _config_id; }
            set { _config_id = value; }
        }

        private int _count;

        /// <summary>
        /// A count of 1000 encodes as 0xE8 0x07 after key 0x18. A negative count would still
        /// serialize, as ten bytes.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"count", DataFormat = DataFormat.TwosComplement)]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }

        private int _pos_index;

        [ProtoMember(4, IsRequired = true, Name = @"pos_index", DataFormat = DataFormat.TwosComplement)]
        public int pos_index
        {
            get { return _pos_index; }
            set { _pos_index = value; }
        }

        private int _creat_time;

        [ProtoMember(5, IsRequired = true, Name = @"creat_time", DataFormat = DataFormat.TwosComplement)]
        public int creat_time
        {
            get { return _creat_time; }
            set { _creat_time = value; }
        }

        private int _op_id;

        /// <summary>
        /// op_id is tag 6, so its key byte is 0x30.
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name = @"op_id", DataFormat = DataFormat.TwosComplement)]
        public int op_id
        {
            get { return _op_id; }
            set { _op_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
