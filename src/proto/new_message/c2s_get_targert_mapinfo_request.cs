/*
 * Request for map info at one grid cell: gird_x and gird_y as fields 1 and 2 and server_id as
 * field 3, all required and written even when zero.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_get_targert_mapinfo_request")]
    public class c2s_get_targert_mapinfo_request : IExtensible
	{
        private int _gird_x;

        [ProtoMember(1, IsRequired = true, Name = @"gird_x", DataFormat = DataFormat.TwosComplement)]
        public int gird_x
        {
            get { return _gird_x; }
            set { _gird_x = value; }
        }
        private int _gird_y;

        [ProtoMember(2, IsRequired = true, Name = @"gird_y", DataFormat = DataFormat.TwosComplement)]
        public int gird_y
        {
            get { return _gird_y; }
            set { _gird_y = value; }
        }

        /// <summary>
        /// server_id is unsigned while the coordinates are signed, so only the coordinates can
        /// carry negative values, and those encode as ten-byte varints.
        /// </summary>
        private uint _server_id;

        [ProtoMember(3, IsRequired = true, Name = @"server_id", DataFormat = DataFormat.TwosComplement)]
        public uint server_id
        {
            get { return _server_id; }
            set { _server_id = value; }
        }

		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return null; }
    }

}
