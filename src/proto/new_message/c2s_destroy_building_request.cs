/*
 * Sends a city id and a land position as two required protobuf-net fields, naming the land whose
 * building is torn down.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Tears down the building on a land.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_destroy_building_request")]
    public class c2s_destroy_building_request : IExtensible
    {
        private uint _city_id;

        [ProtoMember(1, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        private int _pos_index;

        /// <summary>
        /// pos_index is a signed int, so a negative index would serialize as a ten-byte varint.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"pos_index", DataFormat = DataFormat.TwosComplement)]
        public int pos_index
        {
            get { return _pos_index; }
            set { _pos_index = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
