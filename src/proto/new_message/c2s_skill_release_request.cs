/*
 * Five required varints describe one cast: skill id, source castle id, target castle id, then
 * target x and y. protobuf-net writes all five on every send, so a cast aimed only at a cell still
 * sends a target castle id, and a cast aimed at a castle still sends coordinates. Any part the
 * caller leaves unset goes out as zero.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Casts a magic card from a castle on a target castle or map cell.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_skill_release_request")]
    public class c2s_skill_release_request : IExtensible
    {
        private uint _skill_id;
        [ProtoMember(1, IsRequired = true, Name = @"skill_id", DataFormat = DataFormat.TwosComplement)]
        public uint skill_id
        {
            get { return _skill_id; }
            set { _skill_id = value; }
        }

        private uint _castle_id;
        [ProtoMember(2, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint castle_id
        {
            get { return _castle_id; }
            set { _castle_id = value; }
        }

        private uint _target_castle_id;
        [ProtoMember(3, IsRequired = true, Name = @"target_castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint target_castle_id
        {
            get { return _target_castle_id; }
            set { _target_castle_id = value; }
        }

        /// <summary>
        /// The coordinates are signed and not zigzag-encoded, so a negative x such as -3 takes ten
        /// bytes because TwosComplement writes it as a 64-bit varint.
        /// </summary>
        private int _target_x;
        [ProtoMember(4, IsRequired = true, Name = @"target_x", DataFormat = DataFormat.TwosComplement)]
        public int target_x
        {
            get { return _target_x; }
            set { _target_x = value; }
        }

        private int _target_y;
        [ProtoMember(5, IsRequired = true, Name = @"target_y", DataFormat = DataFormat.TwosComplement)]
        public int target_y
        {
            get { return _target_y; }
            set { _target_y = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
