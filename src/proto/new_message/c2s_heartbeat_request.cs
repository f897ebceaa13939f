/*
 * Sends the local time and an extra string, both required, under tags 1 and 2.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Heartbeat with the local time in seconds.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_heartbeat_request")]
    public class c2s_heartbeat_request : IExtensible
    {
        /// <summary>
        /// The time is an unsigned 64-bit varint; a value of 1,000,000 takes three bytes.
        /// </summary>
        private ulong _local_time;

        [ProtoMember(1, IsRequired = true, Name = @"local_time", DataFormat = DataFormat.TwosComplement)]
        public ulong local_time
        {
            get { return _local_time; }
            set { _local_time = value; }
        }

        /// <summary>
        /// Starts as an empty string, not null, so when left unset it is written as key byte 0x12
        /// followed by length 0.
        /// </summary>
        private string _extend = "";

        [ProtoMember(2, IsRequired = true, Name = @"extend", DataFormat = DataFormat.Default)]
        public string extend
        {
            get { return _extend; }
            set { _extend = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
