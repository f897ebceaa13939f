using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks how long until card help can be asked again.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_get_replace_card_help_request")]
    public class c2s_get_replace_card_help_request : IExtensible
    {
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
