/*
 * Holds the reply after relics are changed in a city: a required error_code and city_id, and a
 * repeated list of RelicPosInfo entries under tag 3.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The relics placed for worship after a change.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_change_relic_response")]
    public class s2c_change_relic_response : IExtensible
    {
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        private uint _city_id;

        [ProtoMember(2, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        /// <summary>
        /// Never null, because it is built with the object and has no setter. An empty list sends
        /// no tag-3 fields, and the receiver then sees an empty list, not a missing one.
        /// </summary>
        private readonly List<RelicPosInfo> _pos_list = new List<RelicPosInfo>();

        [ProtoMember(3, Name = @"pos_list", DataFormat = DataFormat.Default)]
        public List<RelicPosInfo> pos_list
        {
            get { return _pos_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
