/*
 * Lists the time-queue operation kinds as a protobuf-net enum whose wire values equal the C#
 * values, so a cast integer maps straight onto a member.
 */
namespace proto.new_message
{
    /// <summary>
    /// Time queue operation kind; the values are the ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_ ones, which
    /// callers cast into this enum.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"internal_operate_type")]
    public enum internal_operate_type
    {
        /// <summary>
        /// Zero is the default of any field of this type, so an unset value reads as none.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"internal_operate_type_none", Value = 0)]
        internal_operate_type_none = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"internal_operate_type_build", Value = 1)]
        internal_operate_type_build = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"internal_operate_type_create_army", Value = 2)]
        internal_operate_type_create_army = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"internal_operate_type_create_kit", Value = 3)]
        internal_operate_type_create_kit = 3,
        /// <summary>
        /// The numbering jumps from 3 to 5; a cast of 4 yields an enum value that matches no named
        /// member here.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"internal_operate_type_technology", Value = 5)]
        internal_operate_type_technology = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"internal_operate_type_cure_army", Value = 6)]
        internal_operate_type_cure_army = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"internal_operate_type_cure_fire_trap", Value = 7)]
        internal_operate_type_cure_fire_trap = 7
    }
}
