/*
 * Reply message for protobuf-net with a signed error id, one nested MailDataEx record and the
 * content string, each marked required at fields 1 to 3.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// One mail and its content.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_get_one_mail_response")]
    public class s2c_get_one_mail_response : IExtensible
    {
        private int _error_id;

        [ProtoMember(1, IsRequired = true, Name = @"error_id", DataFormat = DataFormat.TwosComplement)]
        public int error_id
        {
            get { return _error_id; }
            set { _error_id = value; }
        }

        /// <summary>
        /// No default instance is created, so mail stays null until it is assigned or decoded; code
        /// reading a reply should check it before use.
        /// </summary>
        private MailDataEx _mail;

        [ProtoMember(2, IsRequired = true, Name = @"mail", DataFormat = DataFormat.Default)]
        public MailDataEx mail
        {
            get { return _mail; }
            set { _mail = value; }
        }

        private string _content;

        [ProtoMember(3, IsRequired = true, Name = @"content", DataFormat = DataFormat.Default)]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
