/*
 * Protobuf-net contract for a response keyed by a required city_id, with one repeated list of
 * city_land_info entries and one of city_build_info entries.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_tile_build_response")]
    public class s2c_tile_build_response : IExtensible
    {
        private uint _city_id;

        [ProtoMember(1, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        /// <summary>
        /// Both lists are read-only and start empty, so populate them with Add. Protobuf-net fills
        /// the existing instance on read, and an empty list writes no field.
        /// </summary>
        private readonly List<city_land_info> _tile_info = new List<city_land_info>();

        [ProtoMember(2, Name = @"tile_info", DataFormat = DataFormat.Default)]
        public List<city_land_info> tile_info
        {
            get { return _tile_info; }
        }

        private readonly List<city_build_info> _build_info = new List<city_build_info>();

        [ProtoMember(3, Name = @"build_info", DataFormat = DataFormat.Default)]
        public List<city_build_info> build_info
        {
            get { return _build_info; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
