/*
 * Protobuf-net message whose sole field is the repeated league_log_info list at tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_log_list_response")]
    public class s2c_log_list_response : IExtensible
    {
        /// <summary>
        /// Getter-only, so deserializing appends to this instance. An empty list writes no bytes.
        /// </summary>
        private readonly List<league_log_info> _log_list = new List<league_log_info>();

        [ProtoMember(1, Name = @"log_list", DataFormat = DataFormat.Default)]
        public List<league_log_info> log_list
        {
            get { return _log_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
