/*
 * Tells the client which card finished preparing in which castle, through two required unsigned
 * fields, castle_id at tag 1 and card_id at tag 2.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// A card of a castle's tower finished preparing.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_finish_perpare_notify")]
    public class s2c_finish_perpare_notify : IExtensible
    {
        private uint _castle_id;
        [ProtoMember(1, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint castle_id
        {
            get { return _castle_id; }
            set { _castle_id = value; }
        }

        /// <summary>
        /// Unsigned varint: a card_id of 300 is written as two bytes, since each byte carries seven
        /// bits.
        /// </summary>
        private uint _card_id;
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
