/*
 * Protobuf-net message with no fields, so it encodes to zero bytes and only its type carries
 * meaning.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_outside_resource_request")]
    public class c2s_outside_resource_request : IExtensible
    {
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
