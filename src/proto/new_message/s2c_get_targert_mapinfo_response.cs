/*
 * Reply to the single-cell map-info request: server_id, ErrCode and one PointInfo, as required
 * fields 1 to 3.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_get_targert_mapinfo_response")]
    public class s2c_get_targert_mapinfo_response : IExtensible
	{ 
        private uint _server_id;

        [ProtoMember(1, IsRequired = true, Name = @"server_id", DataFormat = DataFormat.TwosComplement)]
        public uint server_id
        {
            get { return _server_id; }
            set { _server_id = value; }
        }

        /// <summary>
        /// ErrCode is written even when zero because it is required; as a uint varint it takes one
        /// byte for codes up to 127.
        /// </summary>
        private uint _ErrCode;

        [ProtoMember(2, IsRequired = true, Name = @"ErrCode", DataFormat = DataFormat.TwosComplement)]
        public uint ErrCode
        {
            get { return _ErrCode; }
            set { _ErrCode = value; }
        }
        private PointInfo _map_info;

        [ProtoMember(3, IsRequired = true, Name = @"map_info", DataFormat = DataFormat.Default)]
        public PointInfo map_info
        {
            get { return _map_info; }
            set { _map_info = value; }
        }

		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return null; }
    }

}
