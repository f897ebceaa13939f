/*
 * Request holding one grid position, gird_x and gird_y, as required protobuf fields 1 and 2. The
 * property names can change without affecting the wire, because only the field numbers are
 * encoded.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_Get_MapView_request")]
    public class c2s_Get_MapView_request : IExtensible
	{
        /// <summary>
        /// Written even when zero because it is required; negative coordinates encode as ten-byte
        /// varints.
        /// </summary>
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

		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return null; }
    }
}
