/*
 * Carries only the requesting user's 64-bit id.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for alliances to join.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_league_rand_list_request")]
    public class c2s_league_rand_list_request : IExtensible
    {
        /// <summary>
        /// Required, so it is written even when 0; it is a plain unsigned varint under tag 1.
        /// </summary>
        private ulong _user_id;
        [ProtoMember(1, IsRequired = true, Name = @"user_id", DataFormat = DataFormat.TwosComplement)]
        public ulong user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
