/*
 * Describes one zone node as a protobuf-net message of seven required fields, mixing varint
 * numbers with one text field. The serializer fills the fields, and callers read them through
 * plain properties.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// A magic-net zone node on the map; zone_id is a map_zone_node row.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ZoneInfo")]
    public class ZoneInfo : IExtensible
    {
        private uint _zone_id;

        [ProtoMember(1, IsRequired = true, Name = @"zone_id", DataFormat = DataFormat.TwosComplement)]
        public uint zone_id
        {
            get { return _zone_id; }
            set { _zone_id = value; }
        }

        /// <summary>
        /// zone_state is signed and sent as a plain varint, so a negative state takes ten bytes.
        /// </summary>
        private int _zone_state;

        [ProtoMember(2, IsRequired = true, Name = @"zone_state", DataFormat = DataFormat.TwosComplement)]
        public int zone_state
        {
            get { return _zone_state; }
            set { _zone_state = value; }
        }

        private int _left_time;

        [ProtoMember(3, IsRequired = true, Name = @"left_time", DataFormat = DataFormat.TwosComplement)]
        public int left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }

        private uint _league_id;

        /// <summary>
        /// league_id is required, so a value of 0 is still written as 0x20 0x00 rather than
        /// omitted.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"league_id", DataFormat = DataFormat.TwosComplement)]
        public uint league_id
        {
            get { return _league_id; }
            set { _league_id = value; }
        }

        /// <summary>
        /// The field starts empty, so when it is never assigned, the required league_tag is written
        /// as key 0x2A with length 0 instead of being null.
        /// </summary>
        private string _league_tag = "";

        [ProtoMember(5, IsRequired = true, Name = @"league_tag", DataFormat = DataFormat.Default)]
        public string league_tag
        {
            get { return _league_tag; }
            set { _league_tag = value; }
        }

        private int _gridX;

        [ProtoMember(6, IsRequired = true, Name = @"gridX", DataFormat = DataFormat.TwosComplement)]
        public int gridX
        {
            get { return _gridX; }
            set { _gridX = value; }
        }

        private int _gridY;

        [ProtoMember(7, IsRequired = true, Name = @"gridY", DataFormat = DataFormat.TwosComplement)]
        public int gridY
        {
            get { return _gridY; }
            set { _gridY = value; }
        }

        /// <summary>
        /// Unknown tags are skipped when reading, because no extension object is kept.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
