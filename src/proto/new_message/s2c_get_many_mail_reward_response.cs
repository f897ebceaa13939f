/*
 * Reply message for protobuf-net reporting a batch: a signed error id, a repeated list of guid
 * strings at field 2 and one reward string at field 3 for the whole batch.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The mails whose rewards were taken, and the rewards.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_get_many_mail_reward_response")]
    public class s2c_get_many_mail_reward_response : IExtensible
    {
        private int _error_id;

        [ProtoMember(1, IsRequired = true, Name = @"error_id", DataFormat = DataFormat.TwosComplement)]
        public int error_id
        {
            get { return _error_id; }
            set { _error_id = value; }
        }

        /// <summary>
        /// Each guid arrives as its own field-2 record and is appended to this never-null list in
        /// wire order; duplicates are kept exactly as sent.
        /// </summary>
        private readonly List<string> _guid = new List<string>();

        [ProtoMember(2, Name = @"guid", DataFormat = DataFormat.Default)]
        public List<string> guid
        {
            get { return _guid; }
        }

        private string _reward;

        [ProtoMember(3, IsRequired = true, Name = @"reward", DataFormat = DataFormat.Default)]
        public string reward
        {
            get { return _reward; }
            set { _reward = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
