/*
 * Mail between players: sender and receiver ids as 64-bit unsigned varints, then receiver name,
 * title and body as required strings, all serialised by protobuf-net under tags 1 to 5. Each
 * string starts empty, so a message built without setting it still carries a value.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_send_email_request")]
    public class c2s_send_email_request : IExtensible
    {
        /// <summary>
        /// Ids up to 127 take one varint byte, while ulong.MaxValue takes ten.
        /// </summary>
        private ulong _sender_id;

        [ProtoMember(1, IsRequired = true, Name = @"sender_id", DataFormat = DataFormat.TwosComplement)]
        public ulong sender_id
        {
            get { return _sender_id; }
            set { _sender_id = value; }
        }

        private ulong _recieve_id;

        [ProtoMember(2, IsRequired = true, Name = @"recieve_id", DataFormat = DataFormat.TwosComplement)]
        public ulong recieve_id
        {
            get { return _recieve_id; }
            set { _recieve_id = value; }
        }

        private string _receiver_name = "";

        [ProtoMember(3, IsRequired = true, Name = @"receiver_name", DataFormat = DataFormat.Default)]
        public string receiver_name
        {
            get { return _receiver_name; }
            set { _receiver_name = value; }
        }

        private string _titel = "";

        [ProtoMember(4, IsRequired = true, Name = @"titel", DataFormat = DataFormat.Default)]
        public string titel
        {
            get { return _titel; }
            set { _titel = value; }
        }

        /// <summary>
        /// Key byte 0x2A is tag 5 shifted left three bits, ORed with wire type 2 for
        /// length-delimited text.
        /// </summary>
        private string _content = "";

        [ProtoMember(5, IsRequired = true, Name = @"content", DataFormat = DataFormat.Default)]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
