/*
 * Reply to a march request with a signed error_id and a MarchInfo, as required fields 1 and 2.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_goon_march_Response")]
    public class s2c_goon_march_Response : IExtensible
	{
        private int _error_id;

        [ProtoMember(1, IsRequired = true, Name = @"error_id", DataFormat = DataFormat.TwosComplement)]
        public int error_id
        {
            get { return _error_id; }
            set { _error_id = value; }
        }

        /// <summary>
        /// marching_info is a nested message whose fields are encoded inside field 2, so MarchInfo
        /// numbers its own fields independently of this class.
        /// </summary>
        private MarchInfo _marching_info;

        [ProtoMember(2, IsRequired = true, Name = @"marching_info", DataFormat = DataFormat.Default)]
        public MarchInfo marching_info
        {
            get { return _marching_info; }
            set { _marching_info = value; }
        }

		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return null; }
	}
}
