using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Signs today in; answered by s2c_sign_response.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_sign_request")]
    public class c2s_sign_request : IExtensible
    {
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
