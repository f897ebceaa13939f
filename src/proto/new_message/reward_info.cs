/*
 * Describes one reward as three required varint fields: a signed type, an unsigned id and a signed
 * value. protobuf-net writes all three every time, so a default-constructed instance serializes as
 * three zero fields.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"reward_info")]
    public class reward_info : IExtensible
    {
        private int _reward_type;

        [ProtoMember(1, IsRequired = true, Name = @"reward_type", DataFormat = DataFormat.TwosComplement)]
        public int reward_type
        {
            get { return _reward_type; }
            set { _reward_type = value; }
        }

        /// <summary>
        /// A uint rather than an int, so ids from 0 to 4,294,967,295 round-trip and never encode as
        /// the ten-byte negative varint.
        /// </summary>
        private uint _reward_id;

        [ProtoMember(2, IsRequired = true, Name = @"reward_id", DataFormat = DataFormat.TwosComplement)]
        public uint reward_id
        {
            get { return _reward_id; }
            set { _reward_id = value; }
        }

        /// <summary>
        /// Signed, so a reward_value such as -5 is accepted and becomes a ten-byte varint.
        /// </summary>
        private int _reward_value;

        [ProtoMember(3, IsRequired = true, Name = @"reward_value", DataFormat = DataFormat.TwosComplement)]
        public int reward_value
        {
            get { return _reward_value; }
            set { _reward_value = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
