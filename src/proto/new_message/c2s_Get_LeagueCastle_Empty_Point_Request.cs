/*
 * Request message with no fields, so its serialized body is zero bytes long.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_Get_LeagueCastle_Empty_Point_Request")]
    public class c2s_Get_LeagueCastle_Empty_Point_Request : IExtensible
    {
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return null; }
    }
}
