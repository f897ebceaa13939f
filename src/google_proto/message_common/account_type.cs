namespace google_proto.message_common
{
    /// <summary>
    /// Account kind of c2s_account_register_request.type. Nothing names a member.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"account_type")]
    public enum account_type
    {
    }
}
