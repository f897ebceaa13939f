/*
 * Records one alliance log line as a protobuf-net message: a role name string, a config number and
 * a log time, all required and so always written.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"league_log_info")]
    public class league_log_info : IExtensible
    {
        private string _role_name = "";

        [ProtoMember(1, IsRequired = true, Name = @"role_name", DataFormat = DataFormat.Default)]
        public string role_name
        {
            get { return _role_name; }
            set { _role_name = value; }
        }

        private int _config_num;

        [ProtoMember(2, IsRequired = true, Name = @"config_num", DataFormat = DataFormat.TwosComplement)]
        public int config_num
        {
            get { return _config_num; }
            set { _config_num = value; }
        }

        /// <summary>
        /// log_time is a 32-bit signed int, so any time value it carries is limited to
        /// Int32.MaxValue, 2,147,483,647.
        /// </summary>
        private int _log_time;

        [ProtoMember(3, IsRequired = true, Name = @"log_time", DataFormat = DataFormat.TwosComplement)]
        public int log_time
        {
            get { return _log_time; }
            set { _log_time = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
