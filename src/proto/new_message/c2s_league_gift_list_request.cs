/*
 * Carries only the league id, under tag 1, in a one-field protobuf-net message.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for the alliance gifts of the player.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_league_gift_list_request")]
    public class c2s_league_gift_list_request : IExtensible
    {
        /// <summary>
        /// Unsigned, so ids run from 0 to 4294967295 and are encoded as a standard varint.
        /// </summary>
        private uint _league_id;
        [ProtoMember(1, IsRequired = true, Name = @"league_id", DataFormat = DataFormat.TwosComplement)]
        public uint league_id
        {
            get { return _league_id; }
            set { _league_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
