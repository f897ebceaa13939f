/*
 * Gives a city and a reward type as two required varints, under tags 1 and 2.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Takes the worship reward of a city.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_get_relic_worship_reward_request")]
    public class c2s_get_relic_worship_reward_request : IExtensible
    {
        private uint _city_id;

        /// <summary>
        /// Required, so a city id of 0 is written rather than left out.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        /// <summary>
        /// Signed int, unlike city_id: a reward type of 2 takes one byte and a negative one takes
        /// ten. Zero is still written.
        /// </summary>
        private int _reward_type;

        [ProtoMember(2, IsRequired = true, Name = @"reward_type", DataFormat = DataFormat.TwosComplement)]
        public int reward_type
        {
            get { return _reward_type; }
            set { _reward_type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
