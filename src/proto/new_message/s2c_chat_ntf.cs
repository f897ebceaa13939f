/*
 * Wraps a single optional ChatRecord sent by the server.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// A chat message from another player.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_chat_ntf")]
    public class s2c_chat_ntf : IExtensible
    {
        private ChatRecord _chat_record = null;

        /// <summary>
        /// Optional and defaulting to null, so nothing is written for tag 1 when it is null. A
        /// message without it decodes to null, so readers must check before use.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"chat_record", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public ChatRecord chat_record
        {
            get { return _chat_record; }
            set { _chat_record = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
