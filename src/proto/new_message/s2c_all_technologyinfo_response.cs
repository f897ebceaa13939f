/*
 * Sends a required error_code with a repeated technology_info list. The code always goes out, and
 * the list adds one length-prefixed entry per element, or nothing when empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// All technologies of a user.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_all_technologyinfo_response")]
    public class s2c_all_technologyinfo_response : IExtensible
    {
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// Read-only and created here, so tech_list is never null, and entries are added to this
        /// one instance.
        /// </summary>
        private readonly List<technology_info> _tech_list = new List<technology_info>();

        [ProtoMember(2, Name = @"tech_list", DataFormat = DataFormat.Default)]
        public List<technology_info> tech_list
        {
            get { return _tech_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
