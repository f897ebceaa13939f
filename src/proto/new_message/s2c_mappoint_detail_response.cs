/*
 * Protobuf-net reply for one map cell: required target_grid_x and target_grid_y, an optional
 * mappoint_detail_info, and a required ptype at tag 4 after the detail.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_mappoint_detail_response")]
    public class s2c_mappoint_detail_response : IExtensible
    {
        /// <summary>
        /// Signed coordinate as a plain varint: 40 takes one byte, while -1 takes ten.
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

        /// <summary>
        /// Optional with no initializer, so it is null whenever the sender omits tag 3.
        /// </summary>
        private mappoint_detail_info _resDetail;

        [ProtoMember(3, IsRequired = false, Name = @"resDetail", DataFormat = DataFormat.Default)]
        public mappoint_detail_info resDetail
        {
            get { return _resDetail; }
            set { _resDetail = value; }
        }

        /// <summary>
        /// Required int. Protobuf-net emits fields in tag order, so tag 4 is written after the
        /// detail at tag 3.
        /// </summary>
        private int _ptype;

        [ProtoMember(4, IsRequired = true, Name = @"ptype", DataFormat = DataFormat.TwosComplement)]
        public int ptype
        {
            get { return _ptype; }
            set { _ptype = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
