/*
 * Sends loginDays and a repeated goal_list of seven_days_goal_info entries.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_seven_days_goal_info_response")]
    public class s2c_seven_days_goal_info_response : IExtensible
    {
        private uint _loginDays;

        /// <summary>
        /// Unsigned, so loginDays is never negative; the code does not cap it at any count of days.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"loginDays", DataFormat = DataFormat.TwosComplement)]
        public uint loginDays
        {
            get { return _loginDays; }
            set { _loginDays = value; }
        }

        /// <summary>
        /// Readonly and never null; decoding appends entries, and an empty list writes nothing for
        /// field 2.
        /// </summary>
        private readonly List<seven_days_goal_info> _goal_list = new List<seven_days_goal_info>();

        [ProtoMember(2, Name = @"goal_list", DataFormat = DataFormat.Default)]
        public List<seven_days_goal_info> goal_list
        {
            get { return _goal_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
