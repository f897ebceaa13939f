/*
 * Wraps a single required operate_type code for protobuf-net, so even a code of 0 is sent, as the
 * two bytes 0x08 0x00.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks to finish an operation free of cooldown.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_AdvanceFinish_request")]
    public class c2s_AdvanceFinish_request : IExtensible
    {
        private int _operate_type;

        [ProtoMember(1, IsRequired = true, Name = @"operate_type", DataFormat = DataFormat.TwosComplement)]
        public int operate_type
        {
            get { return _operate_type; }
            set { _operate_type = value; }
        }

        /// <summary>
        /// There is no extension store, so unknown tags are discarded.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
