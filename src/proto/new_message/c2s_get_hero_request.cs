/*
 * Sends a single string under tag 1 as the whole request body.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for the heroes of the player.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_get_hero_request")]
    public class c2s_get_hero_request : IExtensible
    {
        /// <summary>
        /// Has no initializer, so it starts null, unlike the heartbeat's extend field. It is
        /// written length-delimited under key byte 0x0A.
        /// </summary>
        private string _reverce;

        [ProtoMember(1, IsRequired = true, Name = @"reverce", DataFormat = DataFormat.Default)]
        public string reverce
        {
            get { return _reverce; }
            set { _reverce = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
