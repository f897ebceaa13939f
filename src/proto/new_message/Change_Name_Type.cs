namespace proto.new_message
{
    /// <summary>
    /// What a change-name request renames; only the player signature is sent by the client.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Change_Name_Type")]
    public enum Change_Name_Type
    {
        [global::ProtoBuf.ProtoEnum(Name = @"Change_Name_Player_Sign", Value = 1)]
        Change_Name_Player_Sign = 1
    }
}
