/*
 * Reply message for protobuf-net whose only content is a repeated field 1 of mail_type_info
 * records, gathered into a list that is never null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The number of mails of each type.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_get_type_mail_response")]
    public class s2c_get_type_mail_response : IExtensible
    {
        /// <summary>
        /// A reply with no entries decodes to this empty list.
        /// </summary>
        private readonly List<mail_type_info> _mail = new List<mail_type_info>();

        [ProtoMember(1, Name = @"mail", DataFormat = DataFormat.Default)]
        public List<mail_type_info> mail
        {
            get { return _mail; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
