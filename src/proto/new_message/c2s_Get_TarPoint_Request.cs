/*
 * Packs a castle id, search criteria and the current camera position into six required
 * protobuf-net varint fields. Every field is written, so criteria left unset still go out as 0.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for a target point on the map for a task or activity.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_Get_TarPoint_Request")]
    public class c2s_Get_TarPoint_Request : IExtensible
    {
        private uint _castle_id;

        [ProtoMember(1, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint castle_id
        {
            get { return _castle_id; }
            set { _castle_id = value; }
        }

        private int _type;

        [ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private int _res_id;

        /// <summary>
        /// res_id and level are signed ints under tags 3 and 4, with key bytes 0x18 and 0x20.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"res_id", DataFormat = DataFormat.TwosComplement)]
        public int res_id
        {
            get { return _res_id; }
            set { _res_id = value; }
        }

        private int _level;

        [ProtoMember(4, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        private int _camera_x;

        /// <summary>
        /// camera_x and camera_y are signed plain varints. For a position of (200, -3), x encodes
        /// as 0x28 0xC8 0x01, and y takes key 0x30 plus ten bytes.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"camera_x", DataFormat = DataFormat.TwosComplement)]
        public int camera_x
        {
            get { return _camera_x; }
            set { _camera_x = value; }
        }

        private int _camera_y;

        [ProtoMember(6, IsRequired = true, Name = @"camera_y", DataFormat = DataFormat.TwosComplement)]
        public int camera_y
        {
            get { return _camera_y; }
            set { _camera_y = value; }
        }

        /// <summary>
        /// Without an extension object, any tags beyond the six declared ones are ignored on read.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
