/*
 * Maps the alliance log kinds to protobuf enum values. Each ProtoEnum Value equals its C#
 * constant, so the number on the wire is the same number a caller casts in.
 */
namespace proto.new_message
{
    /// <summary>
    /// Kind of alliance log asked for; callers cast Log_Type into it, so the values are Log_Type's.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"LogRecordType")]
    public enum LogRecordType
    {
        /// <summary>
        /// Zero is the default of the enum, so a LogRecordType field that is never set reads as
        /// none_Type.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"none_Type", Value = 0)]
        none_Type = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"log_type_donate_food", Value = 1)]
        log_type_donate_food = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"log_type_donate_wood", Value = 2)]
        log_type_donate_wood = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"log_type_donate_stone", Value = 3)]
        log_type_donate_stone = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"log_type_donate_iron", Value = 4)]
        log_type_donate_iron = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"log_type_donate_silver", Value = 5)]
        log_type_donate_silver = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"log_type_donate_gold", Value = 6)]
        log_type_donate_gold = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"log_type_donate_indenture", Value = 7)]
        log_type_donate_indenture = 7,
        [global::ProtoBuf.ProtoEnum(Name = @"log_type_donate_manuscript", Value = 8)]
        log_type_donate_manuscript = 8,
        [global::ProtoBuf.ProtoEnum(Name = @"log_type_donate_spice", Value = 9)]
        log_type_donate_spice = 9,
        /// <summary>
        /// No member has the value 10, so casting 10 into this enum gives an unnamed LogRecordType;
        /// the next named value after log_type_donate_spice is 11.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"log_type_League_end", Value = 11)]
        log_type_League_end = 11
    }
}
