/*
 * A field-less protobuf-net contract; sending it needs no setup.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for the hostile alliances.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_get_league_enemy_list_request")]
    public class c2s_get_league_enemy_list_request : IExtensible
    {
        /// <summary>
        /// Null here means no extension object is kept.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
