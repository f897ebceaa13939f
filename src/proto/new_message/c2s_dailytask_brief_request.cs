using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for the summary of the daily task types.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_dailytask_brief_request")]
    public class c2s_dailytask_brief_request : IExtensible
    {
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
