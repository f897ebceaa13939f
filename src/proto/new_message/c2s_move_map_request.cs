/*
 * Protobuf-net message giving a grid cell by signed gird_x and gird_y, plus a server id and a
 * 64-bit user id, all required.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Moves the world map view to a grid cell.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_move_map_request")]
    public class c2s_move_map_request : IExtensible
    {
        /// <summary>
        /// The contract names gird_x and gird_y only matter for schema generation; decoding relies
        /// on tags 1 and 2.
        /// </summary>
        private int _gird_x;

        [ProtoMember(1, IsRequired = true, Name = @"gird_x", DataFormat = DataFormat.TwosComplement)]
        public int gird_x
        {
            get { return _gird_x; }
            set { _gird_x = value; }
        }

        private int _gird_y;

        [ProtoMember(2, IsRequired = true, Name = @"gird_y", DataFormat = DataFormat.TwosComplement)]
        public int gird_y
        {
            get { return _gird_y; }
            set { _gird_y = value; }
        }

        /// <summary>
        /// Unsigned 32-bit server id at tag 3, sent as 0 when unset.
        /// </summary>
        private uint _server_id;

        [ProtoMember(3, IsRequired = true, Name = @"server_id", DataFormat = DataFormat.TwosComplement)]
        public uint server_id
        {
            get { return _server_id; }
            set { _server_id = value; }
        }

        /// <summary>
        /// A ulong varint: small ids take few bytes, while ids at or above 2^63 need the full ten.
        /// </summary>
        private ulong _user_id;

        [ProtoMember(4, IsRequired = true, Name = @"user_id", DataFormat = DataFormat.TwosComplement)]
        public ulong user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
