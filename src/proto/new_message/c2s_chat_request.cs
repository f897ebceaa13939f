/*
 * Sends one chat line together with its channel type, its index and the sender's role id and name,
 * as five required protobuf-net fields: two strings and three unsigned ints. The properties only
 * store values, and neither the length nor the content of the strings is checked here.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Sends a chat message.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_chat_request")]
    public class c2s_chat_request : IExtensible
    {
        private string _chatContent;

        /// <summary>
        /// chatContent is tag 1 with wire type 2, so its key byte is 0x0A, followed by the UTF-8
        /// byte length and then the bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"chatContent", DataFormat = DataFormat.Default)]
        public string chatContent
        {
            get { return _chatContent; }
            set { _chatContent = value; }
        }

        private uint _chatType;

        [ProtoMember(2, IsRequired = true, Name = @"chatType", DataFormat = DataFormat.TwosComplement)]
        public uint chatType
        {
            get { return _chatType; }
            set { _chatType = value; }
        }

        private uint _index;

        [ProtoMember(3, IsRequired = true, Name = @"index", DataFormat = DataFormat.TwosComplement)]
        public uint index
        {
            get { return _index; }
            set { _index = value; }
        }

        private uint _role_id;

        [ProtoMember(4, IsRequired = true, Name = @"role_id", DataFormat = DataFormat.TwosComplement)]
        public uint role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }

        private string _role_name;

        /// <summary>
        /// role_name uses tag 5 with wire type 2, so its key byte is 0x2A.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"role_name", DataFormat = DataFormat.Default)]
        public string role_name
        {
            get { return _role_name; }
            set { _role_name = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
