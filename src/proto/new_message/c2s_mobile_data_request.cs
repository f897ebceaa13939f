/*
 * Protobuf-net message reporting a role id together with ten strings that describe the game build,
 * the package, the channel, device identifiers and the operating system. Every field is required
 * and every string starts empty, so a fully unset message still writes all eleven tags, ten of
 * them as zero-length strings. The properties only store values; nothing here reads the device or
 * checks formats, so callers must fill each string themselves.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_mobile_data_request")]
    public class c2s_mobile_data_request : IExtensible
    {
        /// <summary>
        /// The role id is a 32-bit unsigned value here, unlike the 64-bit role and user ids in
        /// messages such as the trade and player info requests, so it cannot hold values above
        /// 4294967295.
        /// </summary>
        private uint _role_id;

        [ProtoMember(1, IsRequired = true, Name = @"role_id", DataFormat = DataFormat.TwosComplement)]
        public uint role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }

        private string _game_version = "";

        [ProtoMember(2, IsRequired = true, Name = @"game_version", DataFormat = DataFormat.Default)]
        public string game_version
        {
            get { return _game_version; }
            set { _game_version = value; }
        }

        private string _pack_name = "";

        [ProtoMember(3, IsRequired = true, Name = @"pack_name", DataFormat = DataFormat.Default)]
        public string pack_name
        {
            get { return _pack_name; }
            set { _pack_name = value; }
        }

        private string _channel_id = "";

        [ProtoMember(4, IsRequired = true, Name = @"channel_id", DataFormat = DataFormat.Default)]
        public string channel_id
        {
            get { return _channel_id; }
            set { _channel_id = value; }
        }

        /// <summary>
        /// The identifier fields android_id, google_aid and IDFA are all plain strings. A platform
        /// that lacks one can leave it empty, and it is still sent.
        /// </summary>
        private string _android_id = "";

        [ProtoMember(5, IsRequired = true, Name = @"android_id", DataFormat = DataFormat.Default)]
        public string android_id
        {
            get { return _android_id; }
            set { _android_id = value; }
        }

        private string _google_aid = "";

        [ProtoMember(6, IsRequired = true, Name = @"google_aid", DataFormat = DataFormat.Default)]
        public string google_aid
        {
            get { return _google_aid; }
            set { _google_aid = value; }
        }

        private string _app_version = "";

        [ProtoMember(7, IsRequired = true, Name = @"app_version", DataFormat = DataFormat.Default)]
        public string app_version
        {
            get { return _app_version; }
            set { _app_version = value; }
        }

        private string _IDFA = "";

        [ProtoMember(8, IsRequired = true, Name = @"IDFA", DataFormat = DataFormat.Default)]
        public string IDFA
        {
            get { return _IDFA; }
            set { _IDFA = value; }
        }

        private string _os_type = "";

        [ProtoMember(9, IsRequired = true, Name = @"os_type", DataFormat = DataFormat.Default)]
        public string os_type
        {
            get { return _os_type; }
            set { _os_type = value; }
        }

        private string _os_version = "";

        [ProtoMember(10, IsRequired = true, Name = @"os_version", DataFormat = DataFormat.Default)]
        public string os_version
        {
            get { return _os_version; }
            set { _os_version = value; }
        }

        /// <summary>
        /// Tag 11 is the highest one used. Strings are length-prefixed UTF-8, so a 20-character
        /// ASCII model name takes 22 bytes: one for the tag, one for the length and 20 for the
        /// text.
        /// </summary>
        private string _device_model = "";

        [ProtoMember(11, IsRequired = true, Name = @"device_model", DataFormat = DataFormat.Default)]
        public string device_model
        {
            get { return _device_model; }
            set { _device_model = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
