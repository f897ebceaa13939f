/*
 * Request to join a mass. It wraps a complete c2s_march_request as nested message field 1,
 * together with an item id and a use count as fields 2 and 3.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_Join_Mass_request")]
    public class c2s_Join_Mass_request : IExtensible
	{
        /// <summary>
        /// The nested march request is encoded length-delimited inside field 1, so its own field
        /// numbers cannot clash with 1 to 3 here.
        /// </summary>
        private c2s_march_request _march_req;
        private uint _item_id;
        private uint _usenum;
		[ProtoMember(1, IsRequired = true, Name = @"march_req", DataFormat = DataFormat.Default)]
		public c2s_march_request march_req
		{
			get { return _march_req; }
			set { _march_req = value; }
		}
		/// <summary>
		/// item_id and usenum are required, so a zero in either is still written.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = @"item_id", DataFormat = DataFormat.TwosComplement)]
		public uint item_id
        {
			get { return _item_id; }
			set { _item_id = value; } }
		[ProtoMember(3, IsRequired = true, Name = @"usenum", DataFormat = DataFormat.TwosComplement)]
		public uint usenum
		{
			get { return _usenum; }
			set { _usenum = value; } }
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return null; }
	}
}
