/*
 * Reports one task as a protobuf-net message: a required id and a signed state, plus a repeated
 * list of EmpireTaskData sub-messages.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// An empire task: its id, state (0 doing) and progress.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Task")]
    public class Task : IExtensible
    {
        private uint _taskid;
        [ProtoMember(1, IsRequired = true, Name = @"taskid", DataFormat = DataFormat.TwosComplement)]
        public uint taskid
        {
            get { return _taskid; }
            set { _taskid = value; }
        }

        private int _taskState;
        /// <summary>
        /// taskState is a signed int with plain varint encoding, so a negative state is sent as ten
        /// bytes.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"taskState", DataFormat = DataFormat.TwosComplement)]
        public int taskState
        {
            get { return _taskState; }
            set { _taskState = value; }
        }

        /// <summary>
        /// The list has only a getter, so deserialization adds elements into this instance. With no
        /// entries, no field 3 is sent at all.
        /// </summary>
        private readonly List<EmpireTaskData> _taskData = new List<EmpireTaskData>();
        [ProtoMember(3, Name = @"taskData", DataFormat = DataFormat.Default)]
        public List<EmpireTaskData> taskData
        {
            get { return _taskData; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
