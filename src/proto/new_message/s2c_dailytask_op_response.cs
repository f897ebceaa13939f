/*
 * Reports the outcome of an operation on one daily task: an error_id, the task id, the operation
 * code, its task type, a signed leftTime and a special_reward string. Every field is marked
 * required, so each is written even when zero.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Result of an operation on a daily task.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_dailytask_op_response")]
    public class s2c_dailytask_op_response : IExtensible
    {
        /// <summary>
        /// Signed int, so an error_id below zero costs ten bytes as a TwosComplement varint; zero
        /// is still written because the field is required.
        /// </summary>
        private int _error_id;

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

        private uint _op;

        [ProtoMember(3, IsRequired = true, Name = @"op", DataFormat = DataFormat.TwosComplement)]
        public uint op
        {
            get { return _op; }
            set { _op = value; }
        }

        private uint _taskType;

        [ProtoMember(4, IsRequired = true, Name = @"taskType", DataFormat = DataFormat.TwosComplement)]
        public uint taskType
        {
            get { return _taskType; }
            set { _taskType = value; }
        }

        private int _leftTime;

        [ProtoMember(5, IsRequired = true, Name = @"leftTime", DataFormat = DataFormat.TwosComplement)]
        public int leftTime
        {
            get { return _leftTime; }
            set { _leftTime = value; }
        }

        /// <summary>
        /// Has no initializer, so it is null until set or decoded; DataFormat.Default writes it as
        /// a length-prefixed UTF-8 string.
        /// </summary>
        private string _special_reward;

        [ProtoMember(6, IsRequired = true, Name = @"special_reward", DataFormat = DataFormat.Default)]
        public string special_reward
        {
            get { return _special_reward; }
            set { _special_reward = value; }
        }

        /// <summary>
        /// Returns no extension store, so fields with tags not declared here are not kept on this
        /// object.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
