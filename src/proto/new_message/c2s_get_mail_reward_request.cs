/*
 * Carries the id of one mail as required string field 1.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Takes the reward of a mail.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_get_mail_reward_request")]
    public class c2s_get_mail_reward_request : IExtensible
    {
        /// <summary>
        /// Starts null; to cover several mails at once, c2s_get_many_mail_reward_request carries a
        /// list of such ids instead.
        /// </summary>
        private string _guid;

        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.Default)]
        public string guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
