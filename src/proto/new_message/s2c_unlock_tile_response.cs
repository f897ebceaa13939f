/*
 * Protobuf-net contract for a response with a required error_code and city_id and one optional
 * embedded city_land_info.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_unlock_tile_response")]
    public class s2c_unlock_tile_response : IExtensible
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
        /// Optional and null by default. A null value writes nothing, and reading a message without
        /// field 3 leaves it null, so callers check it before use.
        /// </summary>
        private city_land_info _tile_info;

        [ProtoMember(3, IsRequired = false, Name = @"tile_info", DataFormat = DataFormat.Default)]
        public city_land_info tile_info
        {
            get { return _tile_info; }
            set { _tile_info = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
