/*
 * Wraps a flush_time value with a repeated gp list, forming a message that nests
 * LeagueGroupShopInfo entries, each serialized as its own length-delimited sub-message under tag
 * 2.
 */
using System.Collections.Generic;
using System;
using ProtoBuf;
namespace proto
{
    namespace new_message
    {
        [Serializable, ProtoContract(Name = @"LeagueShopInfo")]
        public class LeagueShopInfo : IExtensible
        {
            private int _flush_time;
            private readonly List<proto.new_message.LeagueGroupShopInfo> _gp = new List<proto.new_message.LeagueGroupShopInfo>();
            public LeagueShopInfo() {}
            
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                => null;
        
            [ProtoMember(1, IsRequired = true, Name=@"flush_time", DataFormat = DataFormat.TwosComplement)]
            public int flush_time
            {
                get { return _flush_time; }
                set { _flush_time = value; }
            }
            /// <summary>
            /// The property is getter-only: protobuf-net adds decoded entries to the existing list,
            /// and an empty list emits no tag 2 bytes at all.
            /// </summary>
            [ProtoMember(2, Name=@"gp", DataFormat = DataFormat.Default)]
            public List<proto.new_message.LeagueGroupShopInfo> gp
            {
                get { return _gp; }
            }
        }
    
    }
}
