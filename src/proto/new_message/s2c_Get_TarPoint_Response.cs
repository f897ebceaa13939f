/*
 * Carries a required signed error_id plus pos_x and pos_y, all three written on every serialize as
 * plain varints.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// A target point on the map.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_Get_TarPoint_Response")]
    public class s2c_Get_TarPoint_Response : IExtensible
    {
        /// <summary>
        /// protobuf-net writes fields by tag number, so error_id, pos_x and pos_y go out as tags 1,
        /// 2 and 3 whatever order the properties are declared in.
        /// </summary>
        private int _error_id;

        [ProtoMember(1, IsRequired = true, Name = @"error_id", DataFormat = DataFormat.TwosComplement)]
        public int error_id
        {
            get { return _error_id; }
            set { _error_id = value; }
        }

        /// <summary>
        /// The coordinates are signed ints: a negative pos_x such as -1 is sent as ten bytes under
        /// TwosComplement, while values from 0 to 127 fit in one.
        /// </summary>
        private int _pos_x;

        [ProtoMember(2, IsRequired = true, Name = @"pos_x", DataFormat = DataFormat.TwosComplement)]
        public int pos_x
        {
            get { return _pos_x; }
            set { _pos_x = value; }
        }

        private int _pos_y;

        [ProtoMember(3, IsRequired = true, Name = @"pos_y", DataFormat = DataFormat.TwosComplement)]
        public int pos_y
        {
            get { return _pos_y; }
            set { _pos_y = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
