/*
 * Holds eight float values, a _cur and a _fur pair for each of food, wood, stone and iron, as a
 * protobuf-net message in which every field is required. FixedSize stores each float as four raw
 * bytes, so a full message is always 8 × 5 = 40 bytes: one key byte plus four value bytes per
 * field.
 */
using System;
using ProtoBuf;
namespace proto
{
    namespace new_message
    {
        [Serializable, ProtoContract(Name = @"league_donate_price_info")]
        public class league_donate_price_info : IExtensible
        {
            /// <summary>
            /// Floats carry about seven significant decimal digits, so a value like 1234567.8 is
            /// stored as 1234567.75.
            /// </summary>
            private float _food_cur;
            private float _food_fur;
            private float _wood_cur;
            private float _wood_fur;
            private float _stone_cur;
            private float _stone_fur;
            private float _iron_cur;
            private float _iron_fur;
            public league_donate_price_info() {}
            
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                => null;
        
            /// <summary>
            /// The key for tag 1 with wire type 5 is 0x0D; a food_cur of 1.5 is then written as the
            /// little-endian bytes 00 00 C0 3F.
            /// </summary>
            [ProtoMember(1, IsRequired = true, Name=@"food_cur", DataFormat = DataFormat.FixedSize)]
            public float food_cur
            {
                get { return _food_cur; }
                set { _food_cur = value; }
            }
            [ProtoMember(2, IsRequired = true, Name=@"food_fur", DataFormat = DataFormat.FixedSize)]
            public float food_fur
            {
                get { return _food_fur; }
                set { _food_fur = value; }
            }
            [ProtoMember(3, IsRequired = true, Name=@"wood_cur", DataFormat = DataFormat.FixedSize)]
            public float wood_cur
            {
                get { return _wood_cur; }
                set { _wood_cur = value; }
            }
            [ProtoMember(4, IsRequired = true, Name=@"wood_fur", DataFormat = DataFormat.FixedSize)]
            public float wood_fur
            {
                get { return _wood_fur; }
                set { _wood_fur = value; }
            }
            [ProtoMember(5, IsRequired = true, Name=@"stone_cur", DataFormat = DataFormat.FixedSize)]
            public float stone_cur
            {
                get { return _stone_cur; }
                set { _stone_cur = value; }
            }
            [ProtoMember(6, IsRequired = true, Name=@"stone_fur", DataFormat = DataFormat.FixedSize)]
            public float stone_fur
            {
                get { return _stone_fur; }
                set { _stone_fur = value; }
            }
            [ProtoMember(7, IsRequired = true, Name=@"iron_cur", DataFormat = DataFormat.FixedSize)]
            public float iron_cur
            {
                get { return _iron_cur; }
                set { _iron_cur = value; }
            }
            /// <summary>
            /// This field is written even when it is 0, since IsRequired is set; NaN and infinity
            /// pass through the fixed four-byte encoding unchanged.
            /// </summary>
            [ProtoMember(8, IsRequired = true, Name=@"iron_fur", DataFormat = DataFormat.FixedSize)]
            public float iron_fur
            {
                get { return _iron_fur; }
                set { _iron_fur = value; }
            }
        }
    
    }
}
