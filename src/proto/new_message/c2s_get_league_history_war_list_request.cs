using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for the past wars of the alliance.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_get_league_history_war_list_request")]
    public class c2s_get_league_history_war_list_request : IExtensible
    {
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
