/*
 * Protobuf-net reply with nine required fields at tags 1 to 9, among them two ulong times and the
 * reserve text. Every field is written on each send, zeros and empty strings included, and all
 * numeric fields go out as plain varints.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Login reply: the user id, kingdom, gate address and session key; reserve is a JSON text
    /// holding kingdom_name.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_login_responseEx")]
    public class s2c_login_responseEx : IExtensible
    {
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        private ulong _user_id;

        [ProtoMember(2, IsRequired = true, Name = @"user_id", DataFormat = DataFormat.TwosComplement)]
        public ulong user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }

        private uint _kingdom;

        [ProtoMember(3, IsRequired = true, Name = @"kingdom", DataFormat = DataFormat.TwosComplement)]
        public uint kingdom
        {
            get { return _kingdom; }
            set { _kingdom = value; }
        }

        /// <summary>
        /// Starts as an empty string rather than null. Strings go out as length-prefixed UTF-8.
        /// </summary>
        private string _sever_ip = "";

        [ProtoMember(4, IsRequired = true, Name = @"sever_ip", DataFormat = DataFormat.Default)]
        public string sever_ip
        {
            get { return _sever_ip; }
            set { _sever_ip = value; }
        }

        /// <summary>
        /// Unsigned varint: port 8080 takes two bytes and 65535 takes three, since each byte
        /// carries seven bits.
        /// </summary>
        private uint _sever_port;

        [ProtoMember(5, IsRequired = true, Name = @"sever_port", DataFormat = DataFormat.TwosComplement)]
        public uint sever_port
        {
            get { return _sever_port; }
            set { _sever_port = value; }
        }

        /// <summary>
        /// Length-prefixed string at tag 6, empty by default like the other two strings.
        /// </summary>
        private string _session_key = "";

        [ProtoMember(6, IsRequired = true, Name = @"session_key", DataFormat = DataFormat.Default)]
        public string session_key
        {
            get { return _session_key; }
            set { _session_key = value; }
        }

        /// <summary>
        /// The contract does not fix the units of this ulong. It is sent as an unsigned varint of
        /// up to ten bytes.
        /// </summary>
        private ulong _last_login_time;

        [ProtoMember(7, IsRequired = true, Name = @"last_login_time", DataFormat = DataFormat.TwosComplement)]
        public ulong last_login_time
        {
            get { return _last_login_time; }
            set { _last_login_time = value; }
        }

        private ulong _reg_time;

        [ProtoMember(8, IsRequired = true, Name = @"reg_time", DataFormat = DataFormat.TwosComplement)]
        public ulong reg_time
        {
            get { return _reg_time; }
            set { _reg_time = value; }
        }

        /// <summary>
        /// Tag 9. Nothing here parses its JSON, so callers must parse the text themselves and
        /// handle an empty value.
        /// </summary>
        private string _reserve = "";

        [ProtoMember(9, IsRequired = true, Name = @"reserve", DataFormat = DataFormat.Default)]
        public string reserve
        {
            get { return _reserve; }
            set { _reserve = value; }
        }

        /// <summary>
        /// Returning null means tags beyond 1 to 9 are dropped rather than kept.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
