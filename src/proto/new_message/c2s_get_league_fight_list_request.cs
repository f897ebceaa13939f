using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for the current fights of the alliance.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_get_league_fight_list_request")]
    public class c2s_get_league_fight_list_request : IExtensible
    {
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
