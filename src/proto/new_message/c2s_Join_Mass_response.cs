/*
 * Reply to joining a mass, holding a nested c2s_march_response as field 1 and a Mass_Info as field
 * 2.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_Join_Mass_response")]
    public class c2s_Join_Mass_response : IExtensible
	{
        private c2s_march_response _response;
        /// <summary>
        /// march_info is typed Mass_Info, the same type carried by the create-mass and get-mass
        /// replies.
        /// </summary>
        private Mass_Info _march_info;
		[ProtoMember(1, IsRequired = true, Name = @"response", DataFormat = DataFormat.Default)]
		public c2s_march_response response
		{
			get { return _response; }
			set { _response = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"march_info", DataFormat = DataFormat.Default)]
		public Mass_Info march_info
        {
			get { return _march_info; }
			set { _march_info = value; }
		}
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return null; }
	}
}
