/*
 * Holds one magic card's id, level and state as three required protobuf-net fields, always written
 * even when zero.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// A magic card of a castle's tower: its id, level and state.
    /// </summary>
    [Serializable, ProtoContract(Name = @"magic_card_info")]
    public class magic_card_info : IExtensible
    {
        /// <summary>
        /// card_id is unsigned while card_level and card_state are signed ints, so only the latter
        /// two can carry negative values.
        /// </summary>
        private uint _card_id;
        [ProtoMember(1, IsRequired = true, Name = @"card_id", DataFormat = DataFormat.TwosComplement)]
        public uint card_id
        {
            get { return _card_id; }
            set { _card_id = value; }
        }

        private int _card_level;
        [ProtoMember(2, IsRequired = true, Name = @"card_level", DataFormat = DataFormat.TwosComplement)]
        public int card_level
        {
            get { return _card_level; }
            set { _card_level = value; }
        }

        private int _card_state;
        [ProtoMember(3, IsRequired = true, Name = @"card_state", DataFormat = DataFormat.TwosComplement)]
        public int card_state
        {
            get { return _card_state; }
            set { _card_state = value; }
        }

        /// <summary>
        /// Returns null for every request, so no extension data is kept for unknown field numbers.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
