/*
 * Protobuf-net contract for a response with a required signed error_id and a required unsigned
 * taskid, both varint-encoded.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Result of taking a task reward.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_task_reward_response")]
    public class s2c_task_reward_response : IExtensible
    {
        private int _error_id;

        /// <summary>
        /// Signed here, while several sibling responses declare their error field as uint. A
        /// negative value would take ten bytes on the wire.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"error_id", DataFormat = DataFormat.TwosComplement)]
        public int error_id
        {
            get { return _error_id; }
            set { _error_id = value; }
        }

        private uint _taskid;

        [ProtoMember(2, IsRequired = true, Name = @"taskid", DataFormat = DataFormat.TwosComplement)]
        public uint taskid
        {
            get { return _taskid; }
            set { _taskid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
