/*
 * Request for the army info of one zone, with zone_id as field 1 and a required string reverse as
 * field 2.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_zone_army_info_request")]
    public class c2s_zone_army_info_request : IExtensible
	{
        private uint _zone_id;
        /// <summary>
        /// This field has no initializer, so reverse holds null until a caller assigns it, unlike
        /// the reserve strings in the other messages, which start as "".
        /// </summary>
        private string _reverse;

        [ProtoMember(1, IsRequired = true, Name = @"zone_id", DataFormat = DataFormat.TwosComplement)]
        public uint zone_id
        {
            get { return _zone_id; }
            set { _zone_id = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"reverse", DataFormat = DataFormat.Default)]
        public string reverse
        {
            get { return _reverse; }
            set { _reverse = value; }
        }

		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return null; }
	}
}
