/*
 * Protobuf-net contract with two repeated Task lists: finish under field 1 and doing under field
 * 2, the same numbers and names as the first two fields of s2c_task_change_ntf. Both lists start
 * empty and are never null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The empire tasks finished and in progress.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_task_response")]
    public class s2c_task_response : IExtensible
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

        /// <summary>
        /// Returns null, so undeclared fields are not preserved.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
