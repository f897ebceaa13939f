/*
 * Reply message for protobuf-net describing a reward: an error code, a city id, the reward_opr and
 * config_id integers, and a nested reward_info_list at field 5, all marked required.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// A reward and its items.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_get_reward_info_response")]
    public class s2c_get_reward_info_response : IExtensible
    {
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// city_id is unsigned, so it holds 0 to 4294967295 and is encoded as a plain varint like
        /// the error code.
        /// </summary>
        private uint _city_id;

        [ProtoMember(2, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        /// <summary>
        /// This class attaches no meaning to reward_opr or config_id and checks no range; negative
        /// values pass through, costing ten bytes each on the wire.
        /// </summary>
        private int _reward_opr;

        [ProtoMember(3, IsRequired = true, Name = @"reward_opr", DataFormat = DataFormat.TwosComplement)]
        public int reward_opr
        {
            get { return _reward_opr; }
            set { _reward_opr = value; }
        }

        private int _config_id;

        [ProtoMember(4, IsRequired = true, Name = @"config_id", DataFormat = DataFormat.TwosComplement)]
        public int config_id
        {
            get { return _config_id; }
            set { _config_id = value; }
        }

        /// <summary>
        /// The nested list is one sub-message, not a repeated field; it stays null until set or
        /// decoded, and stays null if the field is absent.
        /// </summary>
        private reward_info_list _reward_list;

        [ProtoMember(5, IsRequired = true, Name = @"reward_list", DataFormat = DataFormat.Default)]
        public reward_info_list reward_list
        {
            get { return _reward_list; }
            set { _reward_list = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
