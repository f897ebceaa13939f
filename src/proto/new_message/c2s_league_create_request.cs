/*
 * Packs a name, a tag, an icon number and a language number into one protobuf-net message under
 * tags 1 to 4. Every member is required, and the class only stores what the caller sets.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Founds an alliance.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_league_create_request")]
    public class c2s_league_create_request : IExtensible
    {
        /// <summary>
        /// Starts as an empty string, so a request built without a name still writes an empty name
        /// rather than leaving the field out.
        /// </summary>
        private string _league_name = "";
        [ProtoMember(1, IsRequired = true, Name = @"league_name", DataFormat = DataFormat.Default)]
        public string league_name
        {
            get { return _league_name; }
            set { _league_name = value; }
        }

        /// <summary>
        /// Has the same empty default as the name. Tag and name travel as separate length-prefixed
        /// strings, and the class puts no length limit on either.
        /// </summary>
        private string _league_tag = "";
        [ProtoMember(2, IsRequired = true, Name = @"league_tag", DataFormat = DataFormat.Default)]
        public string league_tag
        {
            get { return _league_tag; }
            set { _league_tag = value; }
        }

        private int _league_icon;
        [ProtoMember(3, IsRequired = true, Name = @"league_icon", DataFormat = DataFormat.TwosComplement)]
        public int league_icon
        {
            get { return _league_icon; }
            set { _league_icon = value; }
        }

        /// <summary>
        /// Icon and language are bare signed varints. This class gives their numbers no meaning and
        /// checks no range.
        /// </summary>
        private int _league_language;
        [ProtoMember(4, IsRequired = true, Name = @"league_language", DataFormat = DataFormat.TwosComplement)]
        public int league_language
        {
            get { return _league_language; }
            set { _league_language = value; }
        }

        /// <summary>
        /// Returning null means no extension store is kept, so fields this contract does not list
        /// are dropped when a message is read into it.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
