/*
 * Describes one daily task as a protobuf-net message of eight required fields: ids, state and hero
 * id as unsigned varints, two times as signed varints, and two reward strings as length-prefixed
 * text.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// One daily task.
    /// </summary>
    [Serializable, ProtoContract(Name = @"daily_task_data")]
    public class daily_task_data : IExtensible
    {
        private uint _taskid;

        [ProtoMember(1, IsRequired = true, Name = @"taskid", DataFormat = DataFormat.TwosComplement)]
        public uint taskid
        {
            get { return _taskid; }
            set { _taskid = value; }
        }

        private uint _cipherID;

        [ProtoMember(2, IsRequired = true, Name = @"cipherID", DataFormat = DataFormat.TwosComplement)]
        public uint cipherID
        {
            get { return _cipherID; }
            set { _cipherID = value; }
        }

        /// <summary>
        /// leftTime and totalTime are signed ints with two's-complement encoding, so a negative
        /// value still round-trips but takes ten bytes; the other numbers here are unsigned.
        /// </summary>
        private int _leftTime;

        [ProtoMember(3, IsRequired = true, Name = @"leftTime", DataFormat = DataFormat.TwosComplement)]
        public int leftTime
        {
            get { return _leftTime; }
            set { _leftTime = value; }
        }

        /// <summary>
        /// The reward strings start as null on a newly constructed object, unlike the numeric
        /// fields, which start at zero.
        /// </summary>
        private string _reward;

        [ProtoMember(4, IsRequired = true, Name = @"reward", DataFormat = DataFormat.Default)]
        public string reward
        {
            get { return _reward; }
            set { _reward = value; }
        }

        private string _special_reward;

        [ProtoMember(5, IsRequired = true, Name = @"special_reward", DataFormat = DataFormat.Default)]
        public string special_reward
        {
            get { return _special_reward; }
            set { _special_reward = value; }
        }

        private uint _taskState;

        [ProtoMember(6, IsRequired = true, Name = @"taskState", DataFormat = DataFormat.TwosComplement)]
        public uint taskState
        {
            get { return _taskState; }
            set { _taskState = value; }
        }

        private int _totalTime;

        [ProtoMember(7, IsRequired = true, Name = @"totalTime", DataFormat = DataFormat.TwosComplement)]
        public int totalTime
        {
            get { return _totalTime; }
            set { _totalTime = value; }
        }

        private uint _hero_id;

        /// <summary>
        /// hero_id takes field number 8; a field added later needs a number not used above so that
        /// older readers can skip it.
        /// </summary>
        [ProtoMember(8, IsRequired = true, Name = @"hero_id", DataFormat = DataFormat.TwosComplement)]
        public uint hero_id
        {
            get { return _hero_id; }
            set { _hero_id = value; }
        }

        /// <summary>
        /// No extension object is ever supplied, so fields outside numbers 1 to 8 that arrive on
        /// the wire are not stored here.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
