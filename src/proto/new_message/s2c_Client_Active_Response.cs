using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Answer to the client active report; it carries no fields.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_Client_Active_Response")]
    public class s2c_Client_Active_Response : IExtensible
    {
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
