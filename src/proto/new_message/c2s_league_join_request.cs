/*
 * Sends the league id to apply to and the applying user id, as two required fields.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Applies to join an alliance.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_league_join_request")]
    public class c2s_league_join_request : IExtensible
    {
        /// <summary>
        /// Tag 1 holds the 32-bit league id and tag 2 the 64-bit user id, the reverse of the quit
        /// request's order.
        /// </summary>
        private uint _league_id;
        [ProtoMember(1, IsRequired = true, Name = @"league_id", DataFormat = DataFormat.TwosComplement)]
        public uint league_id
        {
            get { return _league_id; }
            set { _league_id = value; }
        }

        private ulong _user_id;
        [ProtoMember(2, IsRequired = true, Name = @"user_id", DataFormat = DataFormat.TwosComplement)]
        public ulong user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
