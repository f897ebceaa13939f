/*
 * Sends one daily task action as four required unsigned fields: the task type, an operation code,
 * a task id and a hero id.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Starts a daily task or takes its reward.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_dailytask_op_request")]
    public class c2s_dailytask_op_request : IExtensible
    {
        private uint _taskType;

        [ProtoMember(1, IsRequired = true, Name = @"taskType", DataFormat = DataFormat.TwosComplement)]
        public uint taskType
        {
            get { return _taskType; }
            set { _taskType = value; }
        }

        private uint _op;

        /// <summary>
        /// op is a bare number rather than an enum, so the setter accepts any unsigned value.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"op", DataFormat = DataFormat.TwosComplement)]
        public uint op
        {
            get { return _op; }
            set { _op = value; }
        }

        private uint _taskid;

        [ProtoMember(3, IsRequired = true, Name = @"taskid", DataFormat = DataFormat.TwosComplement)]
        public uint taskid
        {
            get { return _taskid; }
            set { _taskid = value; }
        }

        private uint _hero_id;

        /// <summary>
        /// hero_id is written under key byte 0x20 even when it is 0, because IsRequired makes
        /// protobuf-net emit default values.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"hero_id", DataFormat = DataFormat.TwosComplement)]
        public uint hero_id
        {
            get { return _hero_id; }
            set { _hero_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
