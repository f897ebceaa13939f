/*
 * Carries a player id as required varint field 1.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for the hero jobs of a player.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_hero_job_info_request")]
    public class c2s_hero_job_info_request : IExtensible
    {
        /// <summary>
        /// Only 32 bits here, while other requests in this namespace send user_id as ulong, so ids
        /// above 4294967295 cannot be set.
        /// </summary>
        private uint _user_id;

        [ProtoMember(1, IsRequired = true, Name = @"user_id", DataFormat = DataFormat.TwosComplement)]
        public uint user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
