/*
 * Counts of open help requests, sent as four required protobuf fields: a status code, the overall
 * count, and the separate counts for time queues and cards. Each field is written even when it is
 * zero.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Open help requests of the alliance, in all and for time queues and cards; also pushed.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_league_help_cont_response")]
    public class s2c_league_help_cont_response : IExtensible
    {
        private uint _error_code;
        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// The three counts are independent fields. Nothing in this class ties help_num to
        /// time_help_num plus card_help_num, so any relation between them is kept by the sender.
        /// </summary>
        private int _help_num;
        [ProtoMember(2, IsRequired = true, Name = @"help_num", DataFormat = DataFormat.TwosComplement)]
        public int help_num
        {
            get { return _help_num; }
            set { _help_num = value; }
        }

        private int _time_help_num;
        [ProtoMember(3, IsRequired = true, Name = @"time_help_num", DataFormat = DataFormat.TwosComplement)]
        public int time_help_num
        {
            get { return _time_help_num; }
            set { _time_help_num = value; }
        }

        /// <summary>
        /// Small counts stay compact: a count of 5 is written as tag 0x20 followed by one byte,
        /// 0x05.
        /// </summary>
        private int _card_help_num;
        [ProtoMember(4, IsRequired = true, Name = @"card_help_num", DataFormat = DataFormat.TwosComplement)]
        public int card_help_num
        {
            get { return _card_help_num; }
            set { _card_help_num = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
