/*
 * Names a castle and a target map cell in one protobuf-net message. All three fields are required,
 * so each one is written even when it is zero.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for the magic state of the castle on a map cell, to cast on it.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_castle_magic_info_request")]
    public class c2s_castle_magic_info_request : IExtensible
    {
        private uint _castle_id;
        [ProtoMember(1, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint castle_id
        {
            get { return _castle_id; }
            set { _castle_id = value; }
        }

        private int _target_x;
        /// <summary>
        /// Coordinates are signed ints encoded as plain varints. A target_x of 5 is key 0x10
        /// followed by the single byte 0x05, while -1 becomes ten bytes because TwosComplement
        /// sign-extends instead of zigzag-encoding.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"target_x", DataFormat = DataFormat.TwosComplement)]
        public int target_x
        {
            get { return _target_x; }
            set { _target_x = value; }
        }

        private int _target_y;
        [ProtoMember(3, IsRequired = true, Name = @"target_y", DataFormat = DataFormat.TwosComplement)]
        public int target_y
        {
            get { return _target_y; }
            set { _target_y = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
