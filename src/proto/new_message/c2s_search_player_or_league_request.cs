/*
 * Protobuf-net message with a signed type, a search key string and a signed page index, all
 * required at tags 1 to 3.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Searches players (type 1) or leagues (type 2) by name, a page from index on.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_search_player_or_league_request")]
    public class c2s_search_player_or_league_request : IExtensible
    {
        /// <summary>
        /// The type is a plain int, so values other than 1 and 2 are accepted here. Negative values
        /// encode as ten-byte varints.
        /// </summary>
        private int _type;
        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private string _key = "";
        [ProtoMember(2, IsRequired = true, Name = @"key", DataFormat = DataFormat.Default)]
        public string key
        {
            get { return _key; }
            set { _key = value; }
        }

        /// <summary>
        /// The index starts at 0 and is sent even then, so an unset request searches from index 0.
        /// </summary>
        private int _index;
        [ProtoMember(3, IsRequired = true, Name = @"index", DataFormat = DataFormat.TwosComplement)]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
