using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for the league group-buy shop.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_league_group_shop_request")]
    public class c2s_league_group_shop_request : IExtensible
    {
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
