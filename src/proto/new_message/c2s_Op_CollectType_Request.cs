/*
 * Sends an operation code together with a nested C_Info message, which protobuf-net writes under
 * tag 2 as a length-prefixed sub-message.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Adds (op 1) or removes a map bookmark.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_Op_CollectType_Request")]
    public class c2s_Op_CollectType_Request : IExtensible
    {
        private uint _op;

        [ProtoMember(1, IsRequired = true, Name = @"op", DataFormat = DataFormat.TwosComplement)]
        public uint op
        {
            get { return _op; }
            set { _op = value; }
        }

        /// <summary>
        /// The field has no initializer, so info stays null until it is assigned; set it before
        /// serializing.
        /// </summary>
        private C_Info _info;

        [ProtoMember(2, IsRequired = true, Name = @"info", DataFormat = DataFormat.Default)]
        public C_Info info
        {
            get { return _info; }
            set { _info = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
