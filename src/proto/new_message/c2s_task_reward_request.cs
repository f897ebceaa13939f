/*
 * Holds one required unsigned task id under tag 1, written even when it is zero; taskid 1001, for
 * example, is written as key 0x08 followed by 0xE9 0x07.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Takes the reward of a finished task.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_task_reward_request")]
    public class c2s_task_reward_request : IExtensible
    {
        private uint _taskid;

        [ProtoMember(1, IsRequired = true, Name = @"taskid", DataFormat = DataFormat.TwosComplement)]
        public uint taskid
        {
            get { return _taskid; }
            set { _taskid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
