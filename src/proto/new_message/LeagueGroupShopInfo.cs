/*
 * Describes one shop entry for protobuf-net with six scalar fields that are always written and a
 * repeated joins list of unsigned integers. protobuf-net writes members in ascending tag order, so
 * end_time (tag 7) follows all the joins entries (tag 6) on the wire.
 */
using System.Collections.Generic;
using System;
using ProtoBuf;
namespace proto
{
    namespace new_message
    {
        [Serializable, ProtoContract(Name = @"LeagueGroupShopInfo")]
        public class LeagueGroupShopInfo : IExtensible
        {
            private uint _item_id;
            private int _members;
            private int _item_count;
            private uint _quality;
            private int _price;
            private int _end_time;
            /// <summary>
            /// The list is readonly and initialized here, so deserialization always has a list to
            /// add to; incoming tag 6 values are appended and never replace earlier contents.
            /// </summary>
            private readonly List<uint> _joins = new List<uint>();
            public LeagueGroupShopInfo() {}
            
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                => null;
        
            [ProtoMember(1, IsRequired = true, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
            public uint item_id
            {
                get { return _item_id; }
                set { _item_id = value; }
            }
            [ProtoMember(2, IsRequired = true, Name=@"members", DataFormat = DataFormat.TwosComplement)]
            public int members
            {
                get { return _members; }
                set { _members = value; }
            }
            [ProtoMember(3, IsRequired = true, Name=@"item_count", DataFormat = DataFormat.TwosComplement)]
            public int item_count
            {
                get { return _item_count; }
                set { _item_count = value; }
            }
            [ProtoMember(4, IsRequired = true, Name=@"quality", DataFormat = DataFormat.TwosComplement)]
            public uint quality
            {
                get { return _quality; }
                set { _quality = value; }
            }
            /// <summary>
            /// price is signed, so a negative value is allowed on the wire but costs ten bytes as a
            /// varint.
            /// </summary>
            [ProtoMember(5, IsRequired = true, Name=@"price", DataFormat = DataFormat.TwosComplement)]
            public int price
            {
                get { return _price; }
                set { _price = value; }
            }
            /// <summary>
            /// Without IsPacked, each element is written with its own key: three joins values of 5,
            /// 6 and 7 take six bytes, 30 05 30 06 30 07.
            /// </summary>
            [ProtoMember(6, Name=@"joins", DataFormat = DataFormat.TwosComplement)]
            public List<uint> joins
            {
                get { return _joins; }
            }
            [ProtoMember(7, IsRequired = true, Name=@"end_time", DataFormat = DataFormat.TwosComplement)]
            public int end_time
            {
                get { return _end_time; }
                set { _end_time = value; }
            }
        }
    
    }
}
