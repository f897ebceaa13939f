/*
 * Reply message for protobuf-net with four required fields: a signed error id, then the guid,
 * content and reward, all three carried as strings.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The content of a mail.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_get_mail_data_ex_response")]
    public class s2c_get_mail_data_ex_response : IExtensible
    {
        private int _error_id;

        /// <summary>
        /// DataFormat.TwosComplement writes the int as a plain varint, so a negative error id takes
        /// ten bytes on the wire, while zero still goes out because the field is required.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"error_id", DataFormat = DataFormat.TwosComplement)]
        public int error_id
        {
            get { return _error_id; }
            set { _error_id = value; }
        }

        private string _guid;

        [ProtoMember(2, IsRequired = true, Name = @"guid", DataFormat = DataFormat.Default)]
        public string guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        private string _content;

        [ProtoMember(3, IsRequired = true, Name = @"content", DataFormat = DataFormat.Default)]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }

        /// <summary>
        /// The reward is carried as one opaque string; this class does not parse or check its
        /// layout.
        /// </summary>
        private string _reward;

        [ProtoMember(4, IsRequired = true, Name = @"reward", DataFormat = DataFormat.Default)]
        public string reward
        {
            get { return _reward; }
            set { _reward = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
