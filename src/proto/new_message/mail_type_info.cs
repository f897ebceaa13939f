/*
 * Protocol buffer pair of a mail type code and a count, written by protobuf-net as required tags 1
 * and 2. Because both are required, both are written even when they are zero.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The number of mails of one type.
    /// </summary>
    [Serializable, ProtoContract(Name = @"mail_type_info")]
    public class mail_type_info : IExtensible
    {
        private uint _type;

        /// <summary>
        /// The unsigned type is written as a plain varint, while a negative total would take ten
        /// bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }

        private int _total;

        [ProtoMember(2, IsRequired = true, Name = @"total", DataFormat = DataFormat.TwosComplement)]
        public int total
        {
            get { return _total; }
            set { _total = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
