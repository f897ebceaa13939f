/*
 * Protobuf-net contract with three repeated Task lists under field numbers 1 to 3. Each list is
 * created empty and exposed without a setter, so an absent field leaves an empty list rather than
 * null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Task changes: tasks finished, tasks updated and new tasks.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_task_change_ntf")]
    public class s2c_task_change_ntf : IExtensible
    {
        private readonly List<Task> _finish = new List<Task>();

        [ProtoMember(1, Name = @"finish", DataFormat = DataFormat.Default)]
        public List<Task> finish
        {
            get { return _finish; }
        }

        private readonly List<Task> _doing = new List<Task>();

        [ProtoMember(2, Name = @"doing", DataFormat = DataFormat.Default)]
        public List<Task> doing
        {
            get { return _doing; }
        }

        private readonly List<Task> _newData = new List<Task>();

        [ProtoMember(3, Name = @"newData", DataFormat = DataFormat.Default)]
        public List<Task> newData
        {
            get { return _newData; }
        }

        /// <summary>
        /// No extension storage: fields numbered outside 1 to 3 are not kept.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
