/*
 * Wraps one required text field for protobuf-net, written as key 0x0A, then a length, then the
 * UTF-8 bytes.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Sends the client information.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_Client_Active_Request")]
    public class c2s_Client_Active_Request : IExtensible
    {
        /// <summary>
        /// Unlike the string fields initialized to empty in the other messages here, this one
        /// starts as null, so assign it before serializing.
        /// </summary>
        private string _client_info;

        [ProtoMember(1, IsRequired = true, Name = @"client_info", DataFormat = DataFormat.Default)]
        public string client_info
        {
            get { return _client_info; }
            set { _client_info = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
