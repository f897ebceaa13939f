/*
 * Protobuf-net contract for a response pairing a required city_id with a repeated list of
 * time_data_info entries. Each entry is serialized as its own length-prefixed field 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_time_queue_response")]
    public class s2c_time_queue_response : IExtensible
    {
        private uint _city_id;

        [ProtoMember(1, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        /// <summary>
        /// Never null: an empty list means the field was absent or had no entries.
        /// </summary>
        private readonly List<time_data_info> _time_data_list = new List<time_data_info>();

        [ProtoMember(2, Name = @"time_data_list", DataFormat = DataFormat.Default)]
        public List<time_data_info> time_data_list
        {
            get { return _time_data_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
