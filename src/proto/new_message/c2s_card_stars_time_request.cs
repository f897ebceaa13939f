using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for the player's stars and the card help time.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_card_stars_time_request")]
    public class c2s_card_stars_time_request : IExtensible
    {
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
