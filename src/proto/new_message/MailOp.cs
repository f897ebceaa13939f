namespace proto.new_message
{
    /// <summary>
    /// What c2s_op_mail_request does to its mails; the response echoes it. The values follow the
    /// order in which UIEmail_ReadEnter.OpMailByStateCallback tests them.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"MailOp")]
    public enum MailOp
    {
        [global::ProtoBuf.ProtoEnum(Name = @"read_mail", Value = 1)]
        read_mail = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"del_mail", Value = 2)]
        del_mail = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"del_save", Value = 3)]
        del_save = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"save_mail", Value = 4)]
        save_mail = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"unsave_mail", Value = 5)]
        unsave_mail = 5
    }
}
