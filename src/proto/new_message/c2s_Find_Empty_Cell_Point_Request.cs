/*
 * Request message carrying a start grid point (start_x, start_y), a radius and an optional reserve
 * string, serialized by protobuf-net as field numbers 1 to 4.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace proto.new_message
{
	[Serializable, ProtoContract(Name = @"c2s_Find_Empty_Cell_Point_Request")]
    public class c2s_Find_Empty_Cell_Point_Request : IExtensible
	{
        private int _start_x;

        /// <summary>
        /// All three ints are required and encoded as plain varints, so each is written even at
        /// zero, and a negative value takes ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"start_x", DataFormat = DataFormat.TwosComplement)]
        public int start_x
        {
            get { return _start_x; }
            set { _start_x = value; }
        }


        private int _start_y;

        [ProtoMember(2, IsRequired = true, Name = @"start_y", DataFormat = DataFormat.TwosComplement)]
        public int start_y
        {
            get { return _start_y; }
            set { _start_y = value; }
        }


        private int _radius;

        [ProtoMember(3, IsRequired = true, Name = @"radius", DataFormat = DataFormat.TwosComplement)]
        public int radius
        {
            get { return _radius; }
            set { _radius = value; }
        }

        /// <summary>
        /// The "" initializer matches DefaultValue, so an unset reserve is left out on write and
        /// comes back as "" rather than null on read.
        /// </summary>
        private string _reserve = "";

        [ProtoMember(4, IsRequired = false, Name = @"reserve", DataFormat = DataFormat.Default)]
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
