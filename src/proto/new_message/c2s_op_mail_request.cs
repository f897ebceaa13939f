/*
 * Protobuf-net message applying one operation code to a list of strings named mail.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_op_mail_request")]
    public class c2s_op_mail_request : IExtensible
    {
        /// <summary>
        /// Get-only list, so callers add entries. Each string becomes its own tag-1 entry, and an
        /// empty list leaves only the op field on the wire.
        /// </summary>
        private readonly List<string> _mail = new List<string>();

        [ProtoMember(1, Name = @"mail", DataFormat = DataFormat.Default)]
        public List<string> mail
        {
            get { return _mail; }
        }

        private uint _op;

        [ProtoMember(2, IsRequired = true, Name = @"op", DataFormat = DataFormat.TwosComplement)]
        public uint op
        {
            get { return _op; }
            set { _op = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
