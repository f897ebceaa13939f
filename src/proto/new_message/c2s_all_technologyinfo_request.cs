/*
 * Holds one required 64-bit role id for protobuf-net. As an unsigned varint, it takes one byte for
 * values up to 127 and up to ten bytes for the largest values.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for all technologies of a user.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_all_technologyinfo_request")]
    public class c2s_all_technologyinfo_request : IExtensible
    {
        private ulong _role_id;

        [ProtoMember(1, IsRequired = true, Name = @"role_id", DataFormat = DataFormat.TwosComplement)]
        public ulong role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
