/*
 * Reply to the map-view request: server_id, an ErrCode and a ManyPointInfo payload, as required
 * fields 1 to 3.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_Get_MapView_response")]
    public class s2c_Get_MapView_response : IExtensible
	{
        private uint _server_id;

        [ProtoMember(1, IsRequired = true, Name = @"server_id", DataFormat = DataFormat.TwosComplement)]
        public uint server_id
        {
            get { return _server_id; }
            set { _server_id = value; }
        }

        private uint _ErrCode;

        [ProtoMember(2, IsRequired = true, Name = @"ErrCode", DataFormat = DataFormat.TwosComplement)]
        public uint ErrCode
        {
            get { return _ErrCode; }
            set { _ErrCode = value; }
        }
        /// <summary>
        /// map_info is a nested message encoded length-delimited. s2c_get_targert_mapinfo_response
        /// uses field 3 for a single PointInfo instead, so the two replies cannot be read as each
        /// other.
        /// </summary>
        private ManyPointInfo _map_info;

        [ProtoMember(3, IsRequired = true, Name = @"map_info", DataFormat = DataFormat.Default)]
        public ManyPointInfo map_info
        {
            get { return _map_info; }
            set { _map_info = value; }
        }

		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return null; }
    }

}
