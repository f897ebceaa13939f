/*
 * Sends one unsigned task type under tag 1. Because the field is required, protobuf-net writes it
 * even when the type is 0.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for the daily tasks of a type.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_daily_task_request")]
    public class c2s_daily_task_request : IExtensible
    {
        private uint _taskType;

        [ProtoMember(1, IsRequired = true, Name = @"taskType", DataFormat = DataFormat.TwosComplement)]
        public uint taskType
        {
            get { return _taskType; }
            set { _taskType = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
