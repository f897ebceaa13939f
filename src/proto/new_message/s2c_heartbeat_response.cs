/*
 * Reply message for protobuf-net with a single required ulong at field 1.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Heartbeat reply with the server time in seconds.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_heartbeat_response")]
    public class s2c_heartbeat_response : IExtensible
    {
        /// <summary>
        /// A ulong with TwosComplement is an unsigned varint, so small values use few bytes; zero
        /// is still sent because the field is required.
        /// </summary>
        private ulong _server_time;

        [ProtoMember(1, IsRequired = true, Name = @"server_time", DataFormat = DataFormat.TwosComplement)]
        public ulong server_time
        {
            get { return _server_time; }
            set { _server_time = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
