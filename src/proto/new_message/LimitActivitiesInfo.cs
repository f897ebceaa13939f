/*
 * Carries one limited-time activity through protobuf-net as four required fields: an unsigned id,
 * a signed state, and unsigned seconds left and score, each stored and returned unchanged.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// One limited-time activity: its state (0 ended), seconds left and the player's score.
    /// </summary>
    [Serializable, ProtoContract(Name = @"LimitActivitiesInfo")]
    public class LimitActivitiesInfo : IExtensible
    {
        private uint _activities_id;
        [ProtoMember(1, IsRequired = true, Name = @"activities_id", DataFormat = DataFormat.TwosComplement)]
        public uint activities_id
        {
            get { return _activities_id; }
            set { _activities_id = value; }
        }

        /// <summary>
        /// activities_tate is a signed int. Only 0 has a meaning stated here, and other values pass
        /// through unchecked.
        /// </summary>
        private int _activities_tate;
        [ProtoMember(2, IsRequired = true, Name = @"activities_tate", DataFormat = DataFormat.TwosComplement)]
        public int activities_tate
        {
            get { return _activities_tate; }
            set { _activities_tate = value; }
        }

        /// <summary>
        /// activities_life_time is unsigned, so it cannot go below zero. A finished countdown is 0,
        /// and a value such as 3600 takes two varint bytes (0x90 0x1C).
        /// </summary>
        private uint _activities_life_time;
        [ProtoMember(3, IsRequired = true, Name = @"activities_life_time", DataFormat = DataFormat.TwosComplement)]
        public uint activities_life_time
        {
            get { return _activities_life_time; }
            set { _activities_life_time = value; }
        }

        private uint _activities_score;
        [ProtoMember(4, IsRequired = true, Name = @"activities_score", DataFormat = DataFormat.TwosComplement)]
        public uint activities_score
        {
            get { return _activities_score; }
            set { _activities_score = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
