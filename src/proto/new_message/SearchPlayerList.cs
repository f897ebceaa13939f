/*
 * Wraps a repeated player_info field so that a list of SearchPlayerInfo results travels as one
 * protobuf-net message, with each entry nested under tag 1.
 */
using System.Collections.Generic;
using System;
using ProtoBuf;
namespace proto
{
    namespace new_message
    {
        [Serializable, ProtoContract(Name = @"SearchPlayerList")]
        public class SearchPlayerList : IExtensible
        {
            /// <summary>
            /// The list is readonly and pre-created, so decoding appends entries in stream order
            /// and callers never see a null list.
            /// </summary>
            private readonly List<proto.new_message.SearchPlayerInfo> _player_info = new List<proto.new_message.SearchPlayerInfo>();
            public SearchPlayerList() {}
            
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                => null;
        
            [ProtoMember(1, Name=@"player_info", DataFormat = DataFormat.Default)]
            public List<proto.new_message.SearchPlayerInfo> player_info
            {
                get { return _player_info; }
            }
        }
    
    }
}
