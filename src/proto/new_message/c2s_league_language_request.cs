/*
 * Sets a language number for a league, as two required varint fields.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Sets the language of the alliance.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_league_language_request")]
    public class c2s_league_language_request : IExtensible
    {
        private uint _league_id;
        [ProtoMember(1, IsRequired = true, Name = @"league_id", DataFormat = DataFormat.TwosComplement)]
        public uint league_id
        {
            get { return _league_id; }
            set { _league_id = value; }
        }

        /// <summary>
        /// The language is a signed int with no meaning or range given here. A negative value would
        /// be encoded as ten bytes.
        /// </summary>
        private int _language;
        [ProtoMember(2, IsRequired = true, Name = @"language", DataFormat = DataFormat.TwosComplement)]
        public int language
        {
            get { return _language; }
            set { _language = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
