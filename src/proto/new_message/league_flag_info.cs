/*
 * Describes an alliance flag as a protobuf-net message that mixes four required int choices with
 * three optional ColorInfo messages. The ints are always written, zero included; each color is
 * written only when it is non-null, so readers can see null for any color the sender left unset.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"league_flag_info")]
    public class league_flag_info : IExtensible
    {
        private int _flag_form;

        [ProtoMember(1, IsRequired = true, Name = @"flag_form", DataFormat = DataFormat.TwosComplement)]
        public int flag_form
        {
            get { return _flag_form; }
            set { _flag_form = value; }
        }

        private int _flag_pattern;

        [ProtoMember(2, IsRequired = true, Name = @"flag_pattern", DataFormat = DataFormat.TwosComplement)]
        public int flag_pattern
        {
            get { return _flag_pattern; }
            set { _flag_pattern = value; }
        }

        /// <summary>
        /// All three ColorInfo references start null on a newly built object, so code drawing the
        /// flag has to treat a missing color as null rather than as a default color.
        /// </summary>
        private ColorInfo _flag_bf_color1;

        [ProtoMember(3, IsRequired = false, Name = @"flag_bf_color1", DataFormat = DataFormat.Default)]
        public ColorInfo flag_bf_color1
        {
            get { return _flag_bf_color1; }
            set { _flag_bf_color1 = value; }
        }

        private ColorInfo _flag_bf_color2;

        [ProtoMember(4, IsRequired = false, Name = @"flag_bf_color2", DataFormat = DataFormat.Default)]
        public ColorInfo flag_bf_color2
        {
            get { return _flag_bf_color2; }
            set { _flag_bf_color2 = value; }
        }

        /// <summary>
        /// Field numbers interleave the two kinds: ints take 1, 2, 5 and 7 and colors take 3, 4 and
        /// 6, and these numbers, not the order of declarations, fix the wire layout.
        /// </summary>
        private int _flag_icon;

        [ProtoMember(5, IsRequired = true, Name = @"flag_icon", DataFormat = DataFormat.TwosComplement)]
        public int flag_icon
        {
            get { return _flag_icon; }
            set { _flag_icon = value; }
        }

        private ColorInfo _flag_icon_color;

        [ProtoMember(6, IsRequired = false, Name = @"flag_icon_color", DataFormat = DataFormat.Default)]
        public ColorInfo flag_icon_color
        {
            get { return _flag_icon_color; }
            set { _flag_icon_color = value; }
        }

        private int _flag_effect;

        [ProtoMember(7, IsRequired = true, Name = @"flag_effect", DataFormat = DataFormat.TwosComplement)]
        public int flag_effect
        {
            get { return _flag_effect; }
            set { _flag_effect = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
