/*
 * Describes one monster on the map as a protobuf-net message of seven required fields: a uint id
 * and six signed ints for level, time left, current and total life, and grid position. Every field
 * is written as a varint even when zero.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// A monster on the map.
    /// </summary>
    [Serializable, ProtoContract(Name = @"MonsterInfo")]
    public class MonsterInfo : IExtensible
    {
        private uint _id;

        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }

        private int _monsterLevel;

        [ProtoMember(2, IsRequired = true, Name = @"monsterLevel", DataFormat = DataFormat.TwosComplement)]
        public int monsterLevel
        {
            get { return _monsterLevel; }
            set { _monsterLevel = value; }
        }

        private int _left_time;

        [ProtoMember(3, IsRequired = true, Name = @"left_time", DataFormat = DataFormat.TwosComplement)]
        public int left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }

        /// <summary>
        /// cur_life and total_life are sent as two ints with no link kept between them. For
        /// example, 30 of 120 goes out as 0x20 0x1E and then 0x28 0x78.
        /// </summary>
        private int _cur_life;

        [ProtoMember(4, IsRequired = true, Name = @"cur_life", DataFormat = DataFormat.TwosComplement)]
        public int cur_life
        {
            get { return _cur_life; }
            set { _cur_life = value; }
        }

        private int _total_life;

        [ProtoMember(5, IsRequired = true, Name = @"total_life", DataFormat = DataFormat.TwosComplement)]
        public int total_life
        {
            get { return _total_life; }
            set { _total_life = value; }
        }

        /// <summary>
        /// gridX and gridY are signed. Under TwosComplement a negative coordinate takes ten bytes,
        /// against one or two for a small positive one.
        /// </summary>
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

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
