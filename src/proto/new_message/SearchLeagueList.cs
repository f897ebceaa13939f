/*
 * Wraps a single repeated league_info field so that a list of SearchLeagueInfo results travels as
 * one protobuf-net message, with each entry nested under tag 1.
 */
using System.Collections.Generic;
using System;
using ProtoBuf;
namespace proto
{
    namespace new_message
    {
        [Serializable, ProtoContract(Name = @"SearchLeagueList")]
        public class SearchLeagueList : IExtensible
        {
            private readonly List<proto.new_message.SearchLeagueInfo> _league_info = new List<proto.new_message.SearchLeagueInfo>();
            public SearchLeagueList() {}
            
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                => null;
        
            /// <summary>
            /// An empty list serializes to zero bytes; decoding appends to the existing list.
            /// </summary>
            [ProtoMember(1, Name=@"league_info", DataFormat = DataFormat.Default)]
            public List<proto.new_message.SearchLeagueInfo> league_info
            {
                get { return _league_info; }
            }
        }
    
    }
}
