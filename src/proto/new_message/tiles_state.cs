/*
 * Protobuf enum of tile states: locked, unlocking, awaiting award, unlocked.
 */
namespace proto.new_message
{
    [global::ProtoBuf.ProtoContract()]
    public enum tiles_state
    {
        /// <summary>
        /// Numbering starts at 1, so a default zero value matches none of these members.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"tiles_state_lock")]
        tiles_state_lock = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"tiles_state_unlocking")]
        tiles_state_unlocking = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"tiles_state_wait_award")]
        tiles_state_wait_award = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"tiles_state_unlock")]
        tiles_state_unlock = 4
    }
}
