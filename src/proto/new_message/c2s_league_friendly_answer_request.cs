/*
 * Replies to a friendship offer with a league id and an answer code, both required signed varints.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_league_friendly_answer_request")]
    public class c2s_league_friendly_answer_request : IExtensible
    {
        private int _league_id;

        [ProtoMember(1, IsRequired = true, Name = @"league_id", DataFormat = DataFormat.TwosComplement)]
        public int league_id
        {
            get { return _league_id; }
            set { _league_id = value; }
        }

        /// <summary>
        /// The answer is a bare int, and this class gives its values no meaning. A negative code
        /// would be encoded as ten bytes.
        /// </summary>
        private int _answer;

        [ProtoMember(2, IsRequired = true, Name = @"answer", DataFormat = DataFormat.TwosComplement)]
        public int answer
        {
            get { return _answer; }
            set { _answer = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
