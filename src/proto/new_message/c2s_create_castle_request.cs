/*
 * Founds a castle from a race config id, a name and a target grid cell, sending all four as
 * required protobuf-net fields. Callers set the properties before serialization, and none of them
 * validates its input.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Founds a new castle.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_create_castle_request")]
    public class c2s_create_castle_request : IExtensible
    {
        private int _race_config_id;

        [ProtoMember(1, IsRequired = true, Name = @"race_config_id", DataFormat = DataFormat.TwosComplement)]
        public int race_config_id
        {
            get { return _race_config_id; }
            set { _race_config_id = value; }
        }

        private string _castle_name;

        /// <summary>
        /// castle_name is tag 2 with wire type 2, so its key byte is 0x12, followed by the UTF-8
        /// length and then the bytes.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"castle_name", DataFormat = DataFormat.Default)]
        public string castle_name
        {
            get { return _castle_name; }
            set { _castle_name = value; }
        }

        private int _target_grid_x;

        /// <summary>
        /// Grid coordinates are signed: a target_grid_x of 200 is written as 0xC8 0x01 after key
        /// 0x18, and a negative coordinate takes ten bytes.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"target_grid_x", DataFormat = DataFormat.TwosComplement)]
        public int target_grid_x
        {
            get { return _target_grid_x; }
            set { _target_grid_x = value; }
        }

        private int _target_grid_y;

        [ProtoMember(4, IsRequired = true, Name = @"target_grid_y", DataFormat = DataFormat.TwosComplement)]
        public int target_grid_y
        {
            get { return _target_grid_y; }
            set { _target_grid_y = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
