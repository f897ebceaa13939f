/*
 * Sends a channel type, a last index and a count to the server as three required protobuf-net
 * fields.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for earlier chat messages of a channel.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_chat_history_request")]
    public class c2s_chat_history_request : IExtensible
    {
        /// <summary>
        /// last_index is unsigned, so 0 is the smallest value it can hold, and 0 is still written
        /// because the field is required.
        /// </summary>
        private uint _last_index;

        [ProtoMember(1, IsRequired = true, Name = @"last_index", DataFormat = DataFormat.TwosComplement)]
        public uint last_index
        {
            get { return _last_index; }
            set { _last_index = value; }
        }

        private uint _chatType;

        [ProtoMember(2, IsRequired = true, Name = @"chatType", DataFormat = DataFormat.TwosComplement)]
        public uint chatType
        {
            get { return _chatType; }
            set { _chatType = value; }
        }

        private int _count;

        /// <summary>
        /// count is signed: a count of 20 fits in one byte after key 0x18, while a negative count
        /// would take ten bytes.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"count", DataFormat = DataFormat.TwosComplement)]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
