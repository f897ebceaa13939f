using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks which gift packages are on sale now.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_gift_bag_isopen_request")]
    public class c2s_gift_bag_isopen_request : IExtensible
    {
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
