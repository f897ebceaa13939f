/*
 * Carries a league kind and a grid position as three required signed varints, so negative
 * coordinates round-trip but each takes ten bytes.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// One map position of a league and its kind.
    /// </summary>
    [Serializable, ProtoContract(Name = @"league_coord_info")]
    public class league_coord_info : IExtensible
    {
        private int _leaguer_type;

        [ProtoMember(1, IsRequired = true, Name = @"leaguer_type", DataFormat = DataFormat.TwosComplement)]
        public int leaguer_type
        {
            get { return _leaguer_type; }
            set { _leaguer_type = value; }
        }

        /// <summary>
        /// grid_x and grid_y default to zero, so an object never assigned a position reports the
        /// cell at 0,0 rather than an absent one.
        /// </summary>
        private int _grid_x;

        [ProtoMember(2, IsRequired = true, Name = @"grid_x", DataFormat = DataFormat.TwosComplement)]
        public int grid_x
        {
            get { return _grid_x; }
            set { _grid_x = value; }
        }

        private int _grid_y;

        [ProtoMember(3, IsRequired = true, Name = @"grid_y", DataFormat = DataFormat.TwosComplement)]
        public int grid_y
        {
            get { return _grid_y; }
            set { _grid_y = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
