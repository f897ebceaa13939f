/*
 * Sends four required integers (a 64-bit user id, a city id, reward_ptr and a config id) as
 * varints under tags 1 to 4.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for a reward.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_get_reward_info_request")]
    public class c2s_get_reward_info_request : IExtensible
    {
        /// <summary>
        /// Unsigned 64-bit, so a large id may need up to ten varint bytes.
        /// </summary>
        private ulong _user_id;

        [ProtoMember(1, IsRequired = true, Name = @"user_id", DataFormat = DataFormat.TwosComplement)]
        public ulong user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }

        private uint _city_id;

        [ProtoMember(2, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        /// <summary>
        /// A signed int sent as is under tag 3; negative values cost ten bytes on the wire.
        /// </summary>
        private int _reward_ptr;

        [ProtoMember(3, IsRequired = true, Name = @"reward_ptr", DataFormat = DataFormat.TwosComplement)]
        public int reward_ptr
        {
            get { return _reward_ptr; }
            set { _reward_ptr = value; }
        }

        /// <summary>
        /// Required like the rest, so a config id of 0 is written instead of omitted.
        /// </summary>
        private int _config_id;

        [ProtoMember(4, IsRequired = true, Name = @"config_id", DataFormat = DataFormat.TwosComplement)]
        public int config_id
        {
            get { return _config_id; }
            set { _config_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
