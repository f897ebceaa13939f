/*
 * Carries a single string as required field 1 and nothing else.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for the number of unread mails.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_get_new_mail_count_request")]
    public class c2s_get_new_mail_count_request : IExtensible
    {
        /// <summary>
        /// No initializer, so it starts null; c2s_get_type_mail_request uses the same single-string
        /// layout.
        /// </summary>
        private string _reverse;

        [ProtoMember(1, IsRequired = true, Name = @"reverse", DataFormat = DataFormat.Default)]
        public string reverse
        {
            get { return _reverse; }
            set { _reverse = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
