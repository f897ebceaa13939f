/*
 * Protobuf message with no fields: it serialises to zero bytes, so only its message type carries
 * meaning.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_seven_days_goal_info_request")]
    public class c2s_seven_days_goal_info_request : IExtensible
    {
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
