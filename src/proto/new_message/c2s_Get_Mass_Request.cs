/*
 * Request for one mass by its id, which is field 1 and always written, with an optional reserve
 * string as field 2 that is omitted when empty.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_Get_Mass_Request")]
    public class c2s_Get_Mass_Request : IExtensible
	{
        private uint _mass_id;

		[ProtoMember(1, IsRequired = true, Name = @"mass_id", DataFormat = DataFormat.TwosComplement)]
		public uint mass_id
		{
			get { return _mass_id; }
			set { _mass_id = value; }
		}
		/// <summary>
		/// Reading a message without field 2 leaves reserve at its "" initializer rather than null.
		/// </summary>
		private string _reserve = "";
		[ProtoMember(2, IsRequired = false, Name = @"reserve", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string reserve
		{
			get { return _reserve; }
			set { _reserve = value; }
		}
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return null; }
	}
}
