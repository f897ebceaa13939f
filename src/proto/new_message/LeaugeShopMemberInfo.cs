/*
 * Carries a rank_level, a member_name string and a long member_power as a protobuf-net message,
 * with all three marked required.
 */
using System;
using ProtoBuf;
namespace proto
{
    namespace new_message
    {
        [Serializable, ProtoContract(Name = @"LeaugeShopMemberInfo")]
        public class LeaugeShopMemberInfo : IExtensible
        {
            private int _rank_level;
            /// <summary>
            /// There is no initializer, so member_name stays null on a new instance until it is
            /// assigned or read from tag 2, unlike the optional string fields in SearchPlayerInfo,
            /// which start as empty.
            /// </summary>
            private string _member_name;
            private long _member_power;
            public LeaugeShopMemberInfo() {}
            
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                => null;
        
            [ProtoMember(1, IsRequired = true, Name=@"rank_level", DataFormat = DataFormat.TwosComplement)]
            public int rank_level
            {
                get { return _rank_level; }
                set { _rank_level = value; }
            }
            /// <summary>
            /// Strings use DataFormat.Default, which means UTF-8 bytes behind a length prefix under
            /// the key 0x12.
            /// </summary>
            [ProtoMember(2, IsRequired = true, Name=@"member_name", DataFormat = DataFormat.Default)]
            public string member_name
            {
                get { return _member_name; }
                set { _member_name = value; }
            }
            [ProtoMember(3, IsRequired = true, Name=@"member_power", DataFormat = DataFormat.TwosComplement)]
            public long member_power
            {
                get { return _member_power; }
                set { _member_power = value; }
            }
        }
    
    }
}
