/*
 * Protobuf-net reply carrying a signed error_id, an unsigned op and a repeated list of mail
 * strings, at tags 1 to 3.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Result of an operation on mails, with the operation and the mail ids.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_op_mail_response")]
    public class s2c_op_mail_response : IExtensible
    {
        /// <summary>
        /// Signed, unlike the unsigned error codes of the other replies shown. A negative error_id
        /// takes ten bytes.
        /// </summary>
        private int _error_id;

        [ProtoMember(1, IsRequired = true, Name = @"error_id", DataFormat = DataFormat.TwosComplement)]
        public int error_id
        {
            get { return _error_id; }
            set { _error_id = value; }
        }

        private uint _op;

        [ProtoMember(2, IsRequired = true, Name = @"op", DataFormat = DataFormat.TwosComplement)]
        public uint op
        {
            get { return _op; }
            set { _op = value; }
        }

        /// <summary>
        /// Each string is its own length-prefixed tag-3 entry, kept in list order. The list is
        /// never null, and an empty list writes no tag 3 at all.
        /// </summary>
        private readonly List<string> _mail = new List<string>();

        [ProtoMember(3, Name = @"mail", DataFormat = DataFormat.Default)]
        public List<string> mail
        {
            get { return _mail; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
