/*
 * Encodes one flag colour as four required signed ints through protobuf-net. The accessors store
 * whatever they are given and do not clamp the RGB parts.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// One colour of a league flag: the colour type and its RGB parts.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ColorInfo")]
    public class ColorInfo : IExtensible
    {
        private int _color_type;
        [ProtoMember(1, IsRequired = true, Name = @"color_type", DataFormat = DataFormat.TwosComplement)]
        public int color_type
        {
            get { return _color_type; }
            set { _color_type = value; }
        }

        /// <summary>
        /// Each channel is a varint, so 0 to 127 takes one byte and 128 to 255 takes two; for
        /// example, 200 is written as 0xC8 0x01.
        /// </summary>
        private int _color_r;
        [ProtoMember(2, IsRequired = true, Name = @"color_r", DataFormat = DataFormat.TwosComplement)]
        public int color_r
        {
            get { return _color_r; }
            set { _color_r = value; }
        }

        private int _color_g;
        [ProtoMember(3, IsRequired = true, Name = @"color_g", DataFormat = DataFormat.TwosComplement)]
        public int color_g
        {
            get { return _color_g; }
            set { _color_g = value; }
        }

        /// <summary>
        /// color_b at field 4 completes the triple, and nothing requires the three parts to be set
        /// together.
        /// </summary>
        private int _color_b;
        [ProtoMember(4, IsRequired = true, Name = @"color_b", DataFormat = DataFormat.TwosComplement)]
        public int color_b
        {
            get { return _color_b; }
            set { _color_b = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
