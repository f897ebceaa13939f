using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for the equipment list.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_Get_Equipment_list_request")]
    public class c2s_Get_Equipment_list_request : IExtensible
    {
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
