/*
 * Holds a task's progress as two required signed ints, cur and need, sent through protobuf-net
 * with no check that cur stays within need.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Progress of an empire task: current and needed count.
    /// </summary>
    [Serializable, ProtoContract(Name = @"EmpireTaskData")]
    public class EmpireTaskData : IExtensible
    {
        private int _cur;
        [ProtoMember(1, IsRequired = true, Name = @"cur", DataFormat = DataFormat.TwosComplement)]
        public int cur
        {
            get { return _cur; }
            set { _cur = value; }
        }

        /// <summary>
        /// For example, cur 3 and need 10 are each one-byte varints, and nothing here caps cur at
        /// need.
        /// </summary>
        private int _need;
        [ProtoMember(2, IsRequired = true, Name = @"need", DataFormat = DataFormat.TwosComplement)]
        public int need
        {
            get { return _need; }
            set { _need = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
