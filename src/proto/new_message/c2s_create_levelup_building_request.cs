/*
 * Names a city, a building id and a land position as three required protobuf-net fields for a
 * build or an upgrade.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Builds or upgrades a building on a land.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_create_levelup_building_request")]
    public class c2s_create_levelup_building_request : IExtensible
    {
        private uint _city_id;

        [ProtoMember(1, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        private int _building_id;

        [ProtoMember(2, IsRequired = true, Name = @"building_id", DataFormat = DataFormat.TwosComplement)]
        public int building_id
        {
            get { return _building_id; }
            set { _building_id = value; }
        }

        private uint _pos_index;

        /// <summary>
        /// pos_index is unsigned here but signed in the tear-down message. For values from 0 to
        /// int.MaxValue both types produce the same varint bytes, so a position of 5 is sent as
        /// 0x05 either way.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"pos_index", DataFormat = DataFormat.TwosComplement)]
        public uint pos_index
        {
            get { return _pos_index; }
            set { _pos_index = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
