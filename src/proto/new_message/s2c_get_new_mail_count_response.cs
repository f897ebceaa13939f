/*
 * Reply message for protobuf-net with one required field, count, written as a varint at field 1;
 * IsRequired makes it go on the wire even when it is zero.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The number of unread mails.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_get_new_mail_count_response")]
    public class s2c_get_new_mail_count_response : IExtensible
    {
        private int _count;

        [ProtoMember(1, IsRequired = true, Name = @"count", DataFormat = DataFormat.TwosComplement)]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
