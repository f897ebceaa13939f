using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// One entry of the attribute make-up list of a city.
    /// </summary>
    [Serializable, ProtoContract(Name = @"AttrData")]
    public class AttrData : IExtensible
    {
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
