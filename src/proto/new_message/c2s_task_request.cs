using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for the empire task list.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_task_request")]
    public class c2s_task_request : IExtensible
    {
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
