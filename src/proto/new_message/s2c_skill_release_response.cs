/*
 * Returns error_code, the skill_id cast and an optional buff_info sub-message.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The card cast and the buff it laid.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_skill_release_response")]
    public class s2c_skill_release_response : IExtensible
    {
        private uint _error_code;
        /// <summary>
        /// Required at field 1, so error_code is always present, even when buff is absent.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        private uint _skill_id;
        [ProtoMember(2, IsRequired = true, Name = @"skill_id", DataFormat = DataFormat.TwosComplement)]
        public uint skill_id
        {
            get { return _skill_id; }
            set { _skill_id = value; }
        }

        /// <summary>
        /// Starts null explicitly; while it is null, field 3 is skipped when writing, so a reader
        /// that finds no buff leaves it null and must check before use.
        /// </summary>
        private buff_info _buff = null;
        [ProtoMember(3, IsRequired = false, Name = @"buff", DataFormat = DataFormat.Default)]
        public buff_info buff
        {
            get { return _buff; }
            set { _buff = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
