/*
 * Wraps one stored chat line for protobuf-net: an optional nested ChatRoleInfo for the sender,
 * plus required channel, index, timestamp and text fields.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// One chat message as the server keeps it: the sender, the channel and the text.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ChatRecord")]
    public class ChatRecord : IExtensible
    {
        /// <summary>
        /// role is the only optional field and starts null. While it stays null the field is left
        /// out of the message, so readers must handle a record with no sender.
        /// </summary>
        private ChatRoleInfo _role = null;

        [ProtoMember(1, IsRequired = false, Name = @"role", DataFormat = DataFormat.Default)]
        public ChatRoleInfo role
        {
            get { return _role; }
            set { _role = value; }
        }

        private uint _chatType;

        [ProtoMember(2, IsRequired = true, Name = @"chatType", DataFormat = DataFormat.TwosComplement)]
        public uint chatType
        {
            get { return _chatType; }
            set { _chatType = value; }
        }

        private ulong _chat_index;

        [ProtoMember(3, IsRequired = true, Name = @"chat_index", DataFormat = DataFormat.TwosComplement)]
        public ulong chat_index
        {
            get { return _chat_index; }
            set { _chat_index = value; }
        }

        /// <summary>
        /// timeStamp is a signed long; this class does not fix its unit.
        /// </summary>
        private long _timeStamp;

        [ProtoMember(4, IsRequired = true, Name = @"timeStamp", DataFormat = DataFormat.TwosComplement)]
        public long timeStamp
        {
            get { return _timeStamp; }
            set { _timeStamp = value; }
        }

        /// <summary>
        /// Unlike the string fields of CastleInfo or C_Info, chatContent has no initializer and is
        /// null until it is assigned.
        /// </summary>
        private string _chatContent;

        [ProtoMember(5, IsRequired = true, Name = @"chatContent", DataFormat = DataFormat.Default)]
        public string chatContent
        {
            get { return _chatContent; }
            set { _chatContent = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
