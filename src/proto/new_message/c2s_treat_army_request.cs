/*
 * Carries a city id, a position index and an operation type as required varints, plus a repeated
 * HurtInfo list. protobuf-net fills the list through its getter, which is why the list has no
 * setter and starts non-null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_treat_army_request")]
    public class c2s_treat_army_request : IExtensible
    {
        private uint _city_id;

        [ProtoMember(1, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        /// <summary>
        /// Signed but not zigzag-encoded, so a negative pos_index takes ten bytes.
        /// </summary>
        private int _pos_index;

        [ProtoMember(2, IsRequired = true, Name = @"pos_index", DataFormat = DataFormat.TwosComplement)]
        public int pos_index
        {
            get { return _pos_index; }
            set { _pos_index = value; }
        }

        private int _operate_type;

        [ProtoMember(3, IsRequired = true, Name = @"operate_type", DataFormat = DataFormat.TwosComplement)]
        public int operate_type
        {
            get { return _operate_type; }
            set { _operate_type = value; }
        }

        /// <summary>
        /// Each HurtInfo goes out as its own length-delimited tag-4 record with key 0x22, and an
        /// empty list adds no bytes.
        /// </summary>
        private readonly List<HurtInfo> _hurt_list = new List<HurtInfo>();

        [ProtoMember(4, Name = @"hurt_list", DataFormat = DataFormat.Default)]
        public List<HurtInfo> hurt_list
        {
            get { return _hurt_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
