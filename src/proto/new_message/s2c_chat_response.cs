/*
 * Holds the reply to a chat send: a signed error_id, an unsigned index and a 64-bit timeStamp,
 * tagged 1 to 3 and all required.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Confirms a chat message sent by this client.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_chat_response")]
    public class s2c_chat_response : IExtensible
    {
        private int _error_id;

        [ProtoMember(1, IsRequired = true, Name = @"error_id", DataFormat = DataFormat.TwosComplement)]
        public int error_id
        {
            get { return _error_id; }
            set { _error_id = value; }
        }

        private uint _index;

        [ProtoMember(2, IsRequired = true, Name = @"index", DataFormat = DataFormat.TwosComplement)]
        public uint index
        {
            get { return _index; }
            set { _index = value; }
        }

        /// <summary>
        /// A signed 64-bit varint. This class fixes no unit or epoch, so the value is passed
        /// through exactly as received.
        /// </summary>
        private long _timeStamp;

        [ProtoMember(3, IsRequired = true, Name = @"timeStamp", DataFormat = DataFormat.TwosComplement)]
        public long timeStamp
        {
            get { return _timeStamp; }
            set { _timeStamp = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
