/*
 * Holds one tile's record for the protobuf-net wire format: an unsigned id, a tiles_state value
 * and two unsigned time counts, all marked required so each is written even when it is zero.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"city_land_info")]
    public class city_land_info : IExtensible
    {
        private uint _tile_id;

        /// <summary>
        /// Field numbers, not property names, identify values on the wire, so numbers 1 to 4 here
        /// must stay as they are for both sides to agree.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"tile_id", DataFormat = DataFormat.TwosComplement)]
        public uint tile_id
        {
            get { return _tile_id; }
            set { _tile_id = value; }
        }

        private tiles_state _tile_state;

        [ProtoMember(2, IsRequired = true, Name = @"tile_state", DataFormat = DataFormat.TwosComplement)]
        public tiles_state tile_state
        {
            get { return _tile_state; }
            set { _tile_state = value; }
        }

        private uint _total_time;

        [ProtoMember(3, IsRequired = true, Name = @"total_time", DataFormat = DataFormat.TwosComplement)]
        public uint total_time
        {
            get { return _total_time; }
            set { _total_time = value; }
        }

        private uint _left_time;

        [ProtoMember(4, IsRequired = true, Name = @"left_time", DataFormat = DataFormat.TwosComplement)]
        public uint left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }

        /// <summary>
        /// Returns null even when asked to create one, so this object keeps no extension data for
        /// fields it does not declare.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
