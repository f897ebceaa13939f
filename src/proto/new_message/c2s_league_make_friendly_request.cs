/*
 * Offers friendship to a league by signed id, with a free-text message attached.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_league_make_friendly_request")]
    public class c2s_league_make_friendly_request : IExtensible
    {
        private int _league_id;

        [ProtoMember(1, IsRequired = true, Name = @"league_id", DataFormat = DataFormat.TwosComplement)]
        public int league_id
        {
            get { return _league_id; }
            set { _league_id = value; }
        }

        /// <summary>
        /// Starts empty, so a request built without text sends an empty string under tag 2; no
        /// length limit is applied.
        /// </summary>
        private string _content = "";

        [ProtoMember(2, IsRequired = true, Name = @"content", DataFormat = DataFormat.Default)]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
