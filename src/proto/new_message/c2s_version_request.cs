/*
 * Pairs an unsigned version number under tag 1 with a client_info string under tag 2; both are
 * required, so protobuf-net writes them even when the version is zero.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Version check sent to the login server with the client description.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_version_request")]
    public class c2s_version_request : IExtensible
    {
        private uint _version;

        [ProtoMember(1, IsRequired = true, Name = @"version", DataFormat = DataFormat.TwosComplement)]
        public uint version
        {
            get { return _version; }
            set { _version = value; }
        }

        /// <summary>
        /// Uses key byte 0x12 for the tag-2 text, and starts empty so a fresh request never lacks a
        /// value.
        /// </summary>
        private string _client_info = "";

        [ProtoMember(2, IsRequired = true, Name = @"client_info", DataFormat = DataFormat.Default)]
        public string client_info
        {
            get { return _client_info; }
            set { _client_info = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
