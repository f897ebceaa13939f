/*
 * Sends a city id and a list of troop counts to the server together in one protobuf-net message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Calls up reserve troops in a city.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_callup_request")]
    public class c2s_callup_request : IExtensible
    {
        private int _city_id;

        [ProtoMember(1, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public int city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        /// <summary>
        /// The list is readonly and created at construction, so it is never null and callers add
        /// entries instead of assigning a list. protobuf-net writes one tag-2 entry per element, so
        /// an empty list adds nothing to the wire.
        /// </summary>
        private readonly List<army_num_info> _reserveservice_list = new List<army_num_info>();

        [ProtoMember(2, Name = @"reserveservice_list", DataFormat = DataFormat.Default)]
        public List<army_num_info> reserveservice_list
        {
            get { return _reserveservice_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
