/*
 * Carries one task type's daily state from server to client as a protobuf-net message: the type,
 * the current task, a signed flush count, a list of daily_task_data and an optional TarotCard. The
 * three scalar fields are required and always written, while the list and tarot are written only
 * when they hold something.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The daily tasks of a type.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_daily_task_response")]
    public class s2c_daily_task_response : IExtensible
    {
        private uint _taskType;

        [ProtoMember(1, IsRequired = true, Name = @"taskType", DataFormat = DataFormat.TwosComplement)]
        public uint taskType
        {
            get { return _taskType; }
            set { _taskType = value; }
        }

        private uint _curTask;

        [ProtoMember(2, IsRequired = true, Name = @"curTask", DataFormat = DataFormat.TwosComplement)]
        public uint curTask
        {
            get { return _curTask; }
            set { _curTask = value; }
        }

        private int _leftFlush;

        /// <summary>
        /// Signed and encoded as a plain varint, so a negative count such as -1 takes ten bytes on
        /// the wire.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"leftFlush", DataFormat = DataFormat.TwosComplement)]
        public int leftFlush
        {
            get { return _leftFlush; }
            set { _leftFlush = value; }
        }

        /// <summary>
        /// Get-only and never null; protobuf-net adds each decoded element to this same list, so an
        /// empty list means no taskData entries arrived.
        /// </summary>
        private readonly List<daily_task_data> _taskData = new List<daily_task_data>();

        [ProtoMember(4, Name = @"taskData", DataFormat = DataFormat.Default)]
        public List<daily_task_data> taskData
        {
            get { return _taskData; }
        }

        private TarotCard _tarot = null;

        [ProtoMember(5, IsRequired = false, Name = @"tarot", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public TarotCard tarot
        {
            get { return _tarot; }
            set { _tarot = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
