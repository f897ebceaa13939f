namespace proto.new_message
{
    /// <summary>
    /// Player attributes asked for by id in an attribute request; the values are the matching
    /// ATTR_MSG_TYPE ids.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"UpdateAttr")]
    public enum UpdateAttr
    {
        [global::ProtoBuf.ProtoEnum(Name = @"VIP", Value = 89)]
        VIP = 89,
        [global::ProtoBuf.ProtoEnum(Name = @"user_level", Value = 106)]
        user_level = 106
    }
}
