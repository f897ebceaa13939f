/*
 * Carries one cipher entry through protobuf-net as two required unsigned varints: cipherID at
 * field 1 and cipherState at field 2.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// One cipher of a tarot card.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CipherInfo")]
    public class CipherInfo : IExtensible
    {
        private uint _cipherID;
        [ProtoMember(1, IsRequired = true, Name = @"cipherID", DataFormat = DataFormat.TwosComplement)]
        public uint cipherID
        {
            get { return _cipherID; }
            set { _cipherID = value; }
        }

        /// <summary>
        /// cipherState is a raw number. This class defines no named states, so any uint is accepted
        /// and sent.
        /// </summary>
        private uint _cipherState;
        [ProtoMember(2, IsRequired = true, Name = @"cipherState", DataFormat = DataFormat.TwosComplement)]
        public uint cipherState
        {
            get { return _cipherState; }
            set { _cipherState = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
