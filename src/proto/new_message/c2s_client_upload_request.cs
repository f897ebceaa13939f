using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Tells the server that the client went to the back or the front.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_client_upload_request")]
    public class c2s_client_upload_request : IExtensible
    {
        private int _upload_type;

        [ProtoMember(1, IsRequired = true, Name = @"upload_type", DataFormat = DataFormat.TwosComplement)]
        public int upload_type
        {
            get { return _upload_type; }
            set { _upload_type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
