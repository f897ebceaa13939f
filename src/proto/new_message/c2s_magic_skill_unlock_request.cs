/*
 * Protobuf-net message pairing a castle id with a card id, both required unsigned varints at tags
 * 1 and 2.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Unlocks a magic card.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_magic_skill_unlock_request")]
    public class c2s_magic_skill_unlock_request : IExtensible
    {
        private uint _castle_id;
        [ProtoMember(1, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint castle_id
        {
            get { return _castle_id; }
            set { _castle_id = value; }
        }

        private uint _card_id;
        /// <summary>
        /// Both ids start at 0, and IsRequired writes the default too, so an unset card id is sent
        /// as 0 rather than left out.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"card_id", DataFormat = DataFormat.TwosComplement)]
        public uint card_id
        {
            get { return _card_id; }
            set { _card_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
