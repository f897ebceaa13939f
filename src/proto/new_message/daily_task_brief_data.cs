/*
 * Describes a daily task type as a protobuf-net message with five required integer fields and one
 * optional nested TarotCard message; the required ones are always written, while tarot is written
 * only when it is set.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Summary of one daily task type.
    /// </summary>
    [Serializable, ProtoContract(Name = @"daily_task_brief_data")]
    public class daily_task_brief_data : IExtensible
    {
        private uint _taskType;

        [ProtoMember(1, IsRequired = true, Name = @"taskType", DataFormat = DataFormat.TwosComplement)]
        public uint taskType
        {
            get { return _taskType; }
            set { _taskType = value; }
        }

        /// <summary>
        /// leftFlush is a signed int sent as a plain varint, so a negative value costs ten bytes on
        /// the wire instead of being zigzag-encoded.
        /// </summary>
        private int _leftFlush;

        [ProtoMember(2, IsRequired = true, Name = @"leftFlush", DataFormat = DataFormat.TwosComplement)]
        public int leftFlush
        {
            get { return _leftFlush; }
            set { _leftFlush = value; }
        }

        private uint _surplus;

        [ProtoMember(3, IsRequired = true, Name = @"surplus", DataFormat = DataFormat.TwosComplement)]
        public uint surplus
        {
            get { return _surplus; }
            set { _surplus = value; }
        }

        private uint _reward;

        [ProtoMember(4, IsRequired = true, Name = @"reward", DataFormat = DataFormat.TwosComplement)]
        public uint reward
        {
            get { return _reward; }
            set { _reward = value; }
        }

        private uint _doing;

        [ProtoMember(5, IsRequired = true, Name = @"doing", DataFormat = DataFormat.TwosComplement)]
        public uint doing
        {
            get { return _doing; }
            set { _doing = value; }
        }

        /// <summary>
        /// Starts null and carries DefaultValue(null), so an object that never had tarot assigned
        /// sends no field 6, and a message without field 6 leaves it null after reading.
        /// </summary>
        private TarotCard _tarot = null;

        [ProtoMember(6, IsRequired = false, Name = @"tarot", DataFormat = DataFormat.Default)]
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
