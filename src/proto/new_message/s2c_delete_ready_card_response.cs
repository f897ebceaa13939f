/*
 * Answers the removal of a card from a castle's ready set with an unsigned error_code, the
 * castle_id and the card's magic_card_info. error_code and castle_id are always written; card is
 * optional and omitted while null.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The card taken out, as it is now.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_delete_ready_card_response")]
    public class s2c_delete_ready_card_response : IExtensible
    {
        private uint _error_code;
        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        private uint _castle_id;
        [ProtoMember(2, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint castle_id
        {
            get { return _castle_id; }
            set { _castle_id = value; }
        }

        /// <summary>
        /// Null until tag 3 is decoded or a value is assigned, so readers must check it before
        /// dereferencing.
        /// </summary>
        private magic_card_info _card = null;
        [ProtoMember(3, IsRequired = false, Name = @"card", DataFormat = DataFormat.Default)]
        public magic_card_info card
        {
            get { return _card; }
            set { _card = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
