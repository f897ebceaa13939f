/*
 * Sends one grid cell as an x and a y coordinate, in a protobuf-net message with two required
 * signed fields and no other state.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_league_create_castle_request")]
    public class c2s_league_create_castle_request : IExtensible
    {
        private int _grid_x;

        [ProtoMember(1, IsRequired = true, Name = @"grid_x", DataFormat = DataFormat.TwosComplement)]
        public int grid_x
        {
            get { return _grid_x; }
            set { _grid_x = value; }
        }

        /// <summary>
        /// Both coordinates use TwosComplement rather than ZigZag, so a negative value such as -1
        /// is written as a ten-byte varint. Tags 1 and 2 identify them on the wire.
        /// </summary>
        private int _grid_y;

        [ProtoMember(2, IsRequired = true, Name = @"grid_y", DataFormat = DataFormat.TwosComplement)]
        public int grid_y
        {
            get { return _grid_y; }
            set { _grid_y = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
