/*
 * A protobuf-net contract with no fields, so its serialized body is empty.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for all alliance technologies.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_all_league_technology_request")]
    public class c2s_all_league_technology_request : IExtensible
    {
        /// <summary>
        /// Returning null keeps no extension data for unknown fields.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
