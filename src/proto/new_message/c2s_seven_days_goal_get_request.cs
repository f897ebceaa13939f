/*
 * Identifies one goal by a day number and a goal number, both required unsigned varints under tags
 * 1 and 2 that protobuf-net writes even when they are zero.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_seven_days_goal_get_request")]
    public class c2s_seven_days_goal_get_request : IExtensible
    {
        /// <summary>
        /// There is no range check here, so day 0 is sent as key 0x08 plus the byte 0x00.
        /// </summary>
        private uint _day;

        [ProtoMember(1, IsRequired = true, Name = @"day", DataFormat = DataFormat.TwosComplement)]
        public uint day
        {
            get { return _day; }
            set { _day = value; }
        }

        private uint _goal;

        [ProtoMember(2, IsRequired = true, Name = @"goal", DataFormat = DataFormat.TwosComplement)]
        public uint goal
        {
            get { return _goal; }
            set { _goal = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
