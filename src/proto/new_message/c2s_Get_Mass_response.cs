/*
 * Reply carrying an error code and a Mass_Info as fields 1 and 2. It has the same layout as
 * c2s_Create_Mass_response, so both encode the same values to identical bytes.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_Get_Mass_response")]
    public class c2s_Get_Mass_response : IExtensible
	{
        /// <summary>
        /// Encoded as a uint varint, so the code is written even when 0, and values up to 127 take
        /// one byte.
        /// </summary>
        private uint _error_code;

		[ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
		public uint error_code
		{
			get { return _error_code; }
			set { _error_code = value; }
		}
		private Mass_Info _mass_info;

		[ProtoMember(2, IsRequired = true, Name = @"mass_info", DataFormat = DataFormat.Default)]
		public Mass_Info mass_info
		{
			get { return _mass_info; }
			set { _mass_info = value; }
		}
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return null; }
	}
}
