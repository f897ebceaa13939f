/*
 * Reply message for protobuf-net holding one repeated field of unsigned ids at field 1, collected
 * into a list that starts empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The ids of the guide triggers already done.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_get_trigger_list_response")]
    public class s2c_get_trigger_list_response : IExtensible
    {
        /// <summary>
        /// Not marked packed, so each id is written as its own tagged varint.
        /// </summary>
        private readonly List<uint> _list = new List<uint>();

        [ProtoMember(1, Name = @"list", DataFormat = DataFormat.TwosComplement)]
        public List<uint> list
        {
            get { return _list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
