/*
 * Reply message for protobuf-net with four required varint fields: an unsigned error code and the
 * signed kingdom_id, pos_x and pos_y.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_league_castle_rebuild_reponse")]
    public class s2c_league_castle_rebuild_reponse : IExtensible
    {
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// kingdom_id is signed like the coordinates, with no range check in this class.
        /// </summary>
        private int _kingdom_id;

        [ProtoMember(2, IsRequired = true, Name = @"kingdom_id", DataFormat = DataFormat.TwosComplement)]
        public int kingdom_id
        {
            get { return _kingdom_id; }
            set { _kingdom_id = value; }
        }

        /// <summary>
        /// pos_x and pos_y are signed ints, so negative coordinates can be carried, each costing
        /// ten bytes on the wire; zero is still written since both are required.
        /// </summary>
        private int _pos_x;

        [ProtoMember(3, IsRequired = true, Name = @"pos_x", DataFormat = DataFormat.TwosComplement)]
        public int pos_x
        {
            get { return _pos_x; }
            set { _pos_x = value; }
        }

        private int _pos_y;

        [ProtoMember(4, IsRequired = true, Name = @"pos_y", DataFormat = DataFormat.TwosComplement)]
        public int pos_y
        {
            get { return _pos_y; }
            set { _pos_y = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
