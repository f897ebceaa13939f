/*
 * Names an alliance and a colour value, both required varints under tags 1 and 2.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Sets the colour of the alliance's armies.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_league_army_color_request")]
    public class c2s_league_army_color_request : IExtensible
    {
        /// <summary>
        /// Required, so an alliance id of 0 is written too.
        /// </summary>
        private uint _league_id;
        [ProtoMember(1, IsRequired = true, Name = @"league_id", DataFormat = DataFormat.TwosComplement)]
        public uint league_id
        {
            get { return _league_id; }
            set { _league_id = value; }
        }

        /// <summary>
        /// Signed int with no range set in this code; a negative colour would take ten bytes on the
        /// wire.
        /// </summary>
        private int _army_color;
        [ProtoMember(2, IsRequired = true, Name = @"army_color", DataFormat = DataFormat.TwosComplement)]
        public int army_color
        {
            get { return _army_color; }
            set { _army_color = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
