/*
 * Request naming a march by id and MarchType, together with a position pos_x/pos_y, as required
 * protobuf fields 1 to 4.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
	[Serializable, ProtoContract(Name = @"c2s_goon_march_Request")]
    public class c2s_goon_march_Request : IExtensible
	{
        private uint _march_id;

        [ProtoMember(1, IsRequired = true, Name = @"march_id", DataFormat = DataFormat.TwosComplement)]
        public uint march_id
        {
            get { return _march_id; }
            set { _march_id = value; }
        }

        /// <summary>
        /// The enum goes on the wire as its integer value in a varint. Renumbering MarchType
        /// members therefore changes what is sent, but renaming them does not.
        /// </summary>
        private MarchType _march_type;

        [ProtoMember(2, IsRequired = true, Name = @"march_type", DataFormat = DataFormat.TwosComplement)]
        public MarchType march_type
        {
            get { return _march_type; }
            set { _march_type = value; }
        }


        /// <summary>
        /// The position fields are required, so (0, 0) is still written explicitly rather than left
        /// out.
        /// </summary>
        private int _pos_x;

        [ProtoMember(3, IsRequired = true, Name = @"pos_x", DataFormat = DataFormat.TwosComplement)]
        public int pos_x
        {
            get { return _pos_x; }
            set { _pos_x = value; }
        }


        private int _pos_y;

        [ProtoMember(4, IsRequired = true, Name = @"pos_y", DataFormat = DataFormat.TwosComplement)]
        public int pos_y
        {
            get { return _pos_y; }
            set { _pos_y = value; }
        }

		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return null; }
	}
}
