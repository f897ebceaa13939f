/*
 * Reply message for protobuf-net: a required unsigned error code at field 1 and a repeated field 2
 * of gift_bag_info records.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The gift packages on sale now.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_gift_bag_isopen_response")]
    public class s2c_gift_bag_isopen_response : IExtensible
    {
        private uint _error_code;
        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// The getter hands out the same list every time, so callers that add or remove entries
        /// change this message's contents directly.
        /// </summary>
        private readonly List<gift_bag_info> _gift_list = new List<gift_bag_info>();
        [ProtoMember(2, Name = @"gift_list", DataFormat = DataFormat.Default)]
        public List<gift_bag_info> gift_list
        {
            get { return _gift_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
