using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for the guide triggers already done.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_get_trigger_list_request")]
    public class c2s_get_trigger_list_request : IExtensible
    {
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
