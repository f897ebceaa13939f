using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for the sign-in state.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_sign_config_request")]
    public class c2s_sign_config_request : IExtensible
    {
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
