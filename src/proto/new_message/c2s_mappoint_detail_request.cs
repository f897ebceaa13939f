/*
 * Protobuf-net message naming one map grid cell by signed x and y at tags 1 and 2, both required.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_mappoint_detail_request")]
    public class c2s_mappoint_detail_request : IExtensible
    {
        /// <summary>
        /// Both start at 0, so an unset request names cell (0, 0). Negative coordinates are encoded
        /// as ten-byte varints.
        /// </summary>
        private int _target_grid_x;

        [ProtoMember(1, IsRequired = true, Name = @"target_grid_x", DataFormat = DataFormat.TwosComplement)]
        public int target_grid_x
        {
            get { return _target_grid_x; }
            set { _target_grid_x = value; }
        }

        private int _target_grid_y;

        [ProtoMember(2, IsRequired = true, Name = @"target_grid_y", DataFormat = DataFormat.TwosComplement)]
        public int target_grid_y
        {
            get { return _target_grid_y; }
            set { _target_grid_y = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
