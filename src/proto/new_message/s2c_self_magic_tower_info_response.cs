/*
 * Packs five required scalars and one repeated card list: error_code and castle_id are unsigned,
 * while magic_level and the two preparation times are signed ints. Every required field is written
 * on each send, so a freshly constructed instance still serializes to ten bytes, a one-byte key
 * and a zero byte for each of fields 1 to 5.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Mage tower of a castle: level, card preparation time and cards.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_self_magic_tower_info_response")]
    public class s2c_self_magic_tower_info_response : IExtensible
    {
        private uint _error_code;
        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        private uint _castle_id;
        [ProtoMember(2, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint castle_id
        {
            get { return _castle_id; }
            set { _castle_id = value; }
        }

        private int _magic_level;
        /// <summary>
        /// Signed, so a negative level would decode unchanged; nothing here limits the range.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"magic_level", DataFormat = DataFormat.TwosComplement)]
        public int magic_level
        {
            get { return _magic_level; }
            set { _magic_level = value; }
        }

        private int _prepare_left_time;
        /// <summary>
        /// prepare_left_time and prepare_total_time are separate fields, and the code keeps no rule
        /// that the left value stays within the total; a reader computing left over total, say 30 /
        /// 120 = 0.25, has to handle a total of 0 itself.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"prepare_left_time", DataFormat = DataFormat.TwosComplement)]
        public int prepare_left_time
        {
            get { return _prepare_left_time; }
            set { _prepare_left_time = value; }
        }

        private int _prepare_total_time;
        [ProtoMember(5, IsRequired = true, Name = @"prepare_total_time", DataFormat = DataFormat.TwosComplement)]
        public int prepare_total_time
        {
            get { return _prepare_total_time; }
            set { _prepare_total_time = value; }
        }

        /// <summary>
        /// Repeated field 6 with no setter; protobuf-net appends each decoded magic_card_info to
        /// this list, which starts empty.
        /// </summary>
        private readonly List<magic_card_info> _card_list = new List<magic_card_info>();
        [ProtoMember(6, Name = @"card_list", DataFormat = DataFormat.Default)]
        public List<magic_card_info> card_list
        {
            get { return _card_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
