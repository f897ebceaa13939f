/*
 * Carries any number of mail id strings in repeated field 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Takes the rewards of several mails.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_get_many_mail_reward_request")]
    public class c2s_get_many_mail_reward_request : IExtensible
    {
        /// <summary>
        /// Fixed list built at construction; callers add ids to it. Each id becomes its own tag-1
        /// entry, and an empty list puts nothing on the wire.
        /// </summary>
        private readonly List<string> _guid = new List<string>();

        [ProtoMember(1, Name = @"guid", DataFormat = DataFormat.Default)]
        public List<string> guid
        {
            get { return _guid; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
