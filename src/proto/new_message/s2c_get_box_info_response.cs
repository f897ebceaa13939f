/*
 * Answers a box query with an unsigned error_code and a repeated list of box_info, one entry per
 * box.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The timed reward boxes asked for.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_get_box_info_response")]
    public class s2c_get_box_info_response : IExtensible
    {
        private uint _error_code;
        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// Get-only and initially empty; decoding adds each box_info found at tag 2, and a reply
        /// with none leaves it empty rather than null.
        /// </summary>
        private readonly List<box_info> _box_list = new List<box_info>();
        [ProtoMember(2, Name = @"box_list", DataFormat = DataFormat.Default)]
        public List<box_info> box_list
        {
            get { return _box_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
