/*
 * Pairs a league id with new declaration text in a two-field protobuf-net message.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Changes the alliance declaration.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_league_edit_declar_request")]
    public class c2s_league_edit_declar_request : IExtensible
    {
        private uint _league_id;
        [ProtoMember(1, IsRequired = true, Name = @"league_id", DataFormat = DataFormat.TwosComplement)]
        public uint league_id
        {
            get { return _league_id; }
            set { _league_id = value; }
        }

        /// <summary>
        /// Defaults to an empty string, so a request built without setting the text sends an empty
        /// declaration under tag 2. No length limit is enforced here.
        /// </summary>
        private string _league_declar = "";
        [ProtoMember(2, IsRequired = true, Name = @"league_declar", DataFormat = DataFormat.Default)]
        public string league_declar
        {
            get { return _league_declar; }
            set { _league_declar = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
