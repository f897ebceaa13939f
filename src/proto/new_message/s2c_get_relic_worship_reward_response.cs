/*
 * Reply message for protobuf-net carrying an unsigned error code plus a reward type and a reward
 * count, all three required varints at fields 1 to 3.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The worship reward taken.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_get_relic_worship_reward_response")]
    public class s2c_get_relic_worship_reward_response : IExtensible
    {
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// reward_type and reward_count are single scalars, so one reply describes just one kind of
        /// reward; neither value is range-checked in this class.
        /// </summary>
        private int _reward_type;

        [ProtoMember(2, IsRequired = true, Name = @"reward_type", DataFormat = DataFormat.TwosComplement)]
        public int reward_type
        {
            get { return _reward_type; }
            set { _reward_type = value; }
        }

        private int _reward_count;

        [ProtoMember(3, IsRequired = true, Name = @"reward_count", DataFormat = DataFormat.TwosComplement)]
        public int reward_count
        {
            get { return _reward_count; }
            set { _reward_count = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
