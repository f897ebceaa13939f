/*
 * Reply message for protobuf-net listing mails: a required total count at field 1 and the
 * MailDataEx entries of this reply at field 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// One page of mail titles.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_get_mail_ex_response")]
    public class s2c_get_mail_ex_response : IExtensible
    {
        /// <summary>
        /// total is sent as its own field, so nothing here makes it equal mail.Count.
        /// </summary>
        private int _total;

        [ProtoMember(1, IsRequired = true, Name = @"total", DataFormat = DataFormat.TwosComplement)]
        public int total
        {
            get { return _total; }
            set { _total = value; }
        }

        private readonly List<MailDataEx> _mail = new List<MailDataEx>();

        [ProtoMember(2, Name = @"mail", DataFormat = DataFormat.Default)]
        public List<MailDataEx> mail
        {
            get { return _mail; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
