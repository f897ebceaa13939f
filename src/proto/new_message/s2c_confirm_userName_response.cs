/*
 * Holds the answer to a user name check as a signed confirm_id and an unsigned 64-bit recieve_id,
 * both required under tags 1 and 2.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Whether a player name exists, and the player's id.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_confirm_userName_response")]
    public class s2c_confirm_userName_response : IExtensible
    {
        private int _confirm_id;

        [ProtoMember(1, IsRequired = true, Name = @"confirm_id", DataFormat = DataFormat.TwosComplement)]
        public int confirm_id
        {
            get { return _confirm_id; }
            set { _confirm_id = value; }
        }

        /// <summary>
        /// Kept as a ulong, matching the 64-bit ids used in sibling messages here, such as user_id
        /// and target_id.
        /// </summary>
        private ulong _recieve_id;

        [ProtoMember(2, IsRequired = true, Name = @"recieve_id", DataFormat = DataFormat.TwosComplement)]
        public ulong recieve_id
        {
            get { return _recieve_id; }
            set { _recieve_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
