/*
 * Answer to an invitation: a status code in field 1 and the invited player's 64-bit user_id in
 * field 2.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The player that was invited.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_league_invite_response")]
    public class s2c_league_invite_response : IExtensible
    {
        private uint _error_code;
        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// Required, so user_id is written even when 0. As a ulong it keeps ids above long.MaxValue
        /// intact.
        /// </summary>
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
