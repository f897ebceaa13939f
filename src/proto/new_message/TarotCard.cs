/*
 * Pairs a tarot id with a repeated list of cipher sub-messages for protobuf-net.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The tarot card of the daily tasks and its ciphers.
    /// </summary>
    [Serializable, ProtoContract(Name = @"TarotCard")]
    public class TarotCard : IExtensible
    {
        private uint _tarotID;
        [ProtoMember(1, IsRequired = true, Name = @"tarotID", DataFormat = DataFormat.TwosComplement)]
        public uint tarotID
        {
            get { return _tarotID; }
            set { _tarotID = value; }
        }

        /// <summary>
        /// The list is read-only and created up front, so protobuf-net appends each incoming cipher
        /// into it. An empty list writes nothing, and a card without ciphers reads back with an
        /// empty list, not null.
        /// </summary>
        private readonly List<CipherInfo> _cipher = new List<CipherInfo>();
        [ProtoMember(2, Name = @"cipher", DataFormat = DataFormat.Default)]
        public List<CipherInfo> cipher
        {
            get { return _cipher; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
