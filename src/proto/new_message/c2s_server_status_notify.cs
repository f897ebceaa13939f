/*
 * Wraps one signed status code under tag 1, which protobuf-net writes as a plain varint even when
 * it is zero, because the field is required.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Server status push: status 1 means the connection is back.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_server_status_notify")]
    public class c2s_server_status_notify : IExtensible
    {
        private int _status;

        /// <summary>
        /// A negative status would take ten bytes on the wire.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"status", DataFormat = DataFormat.TwosComplement)]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
