/*
 * Declares no fields, so an instance serializes to an empty body of zero bytes.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_league_castle_rebuild_request")]
    public class c2s_league_castle_rebuild_request : IExtensible
    {
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
