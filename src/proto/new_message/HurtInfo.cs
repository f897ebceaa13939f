/*
 * Lists wounded troops of one army type as two required signed ints for protobuf-net; each
 * accessor only stores and returns its field.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Wounded troops of one kind sent to be healed.
    /// </summary>
    [Serializable, ProtoContract(Name = @"HurtInfo")]
    public class HurtInfo : IExtensible
    {
        private int _army_id;
        [ProtoMember(1, IsRequired = true, Name = @"army_id", DataFormat = DataFormat.TwosComplement)]
        public int army_id
        {
            get { return _army_id; }
            set { _army_id = value; }
        }

        /// <summary>
        /// count is not checked, so zero or a negative number is sent as given, and a negative
        /// value costs ten bytes.
        /// </summary>
        private int _count;
        [ProtoMember(2, IsRequired = true, Name = @"count", DataFormat = DataFormat.TwosComplement)]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
