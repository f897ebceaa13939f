/*
 * Carries chat history as a signed error_id and a repeated list of ChatRecord entries that decode
 * in the order they appear on the wire.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Earlier chat messages.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_chat_history_response")]
    public class s2c_chat_history_response : IExtensible
    {
        private int _error_id;

        [ProtoMember(1, IsRequired = true, Name = @"error_id", DataFormat = DataFormat.TwosComplement)]
        public int error_id
        {
            get { return _error_id; }
            set { _error_id = value; }
        }

        /// <summary>
        /// Readonly and pre-built, so callers read or add to it but cannot swap it for another
        /// list.
        /// </summary>
        private readonly List<ChatRecord> _chat_record = new List<ChatRecord>();

        [ProtoMember(2, Name = @"chat_record", DataFormat = DataFormat.Default)]
        public List<ChatRecord> chat_record
        {
            get { return _chat_record; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
