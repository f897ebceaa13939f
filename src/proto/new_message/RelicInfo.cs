/*
 * Describes one relic on the map as a protobuf-net message of six required fields: a uint id, plus
 * signed ints for level, carried amounts and grid position. Each is a varint written even when
 * zero.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// A relic on the map.
    /// </summary>
    [Serializable, ProtoContract(Name = @"RelicInfo")]
    public class RelicInfo : IExtensible
    {
        private uint _relic_id;

        [ProtoMember(1, IsRequired = true, Name = @"relic_id", DataFormat = DataFormat.TwosComplement)]
        public uint relic_id
        {
            get { return _relic_id; }
            set { _relic_id = value; }
        }

        private int _relic_level;

        [ProtoMember(2, IsRequired = true, Name = @"relic_level", DataFormat = DataFormat.TwosComplement)]
        public int relic_level
        {
            get { return _relic_level; }
            set { _relic_level = value; }
        }

        /// <summary>
        /// cur_carry and total_carry are separate ints with no check linking them. For example, 250
        /// of 1000 is sent as 0x18 0xFA 0x01 and then 0x20 0xE8 0x07.
        /// </summary>
        private int _cur_carry;

        [ProtoMember(3, IsRequired = true, Name = @"cur_carry", DataFormat = DataFormat.TwosComplement)]
        public int cur_carry
        {
            get { return _cur_carry; }
            set { _cur_carry = value; }
        }

        private int _total_carry;

        [ProtoMember(4, IsRequired = true, Name = @"total_carry", DataFormat = DataFormat.TwosComplement)]
        public int total_carry
        {
            get { return _total_carry; }
            set { _total_carry = value; }
        }

        /// <summary>
        /// gridX and gridY sit on tags 5 and 6 here, as in ResourceInfo, while MonsterInfo puts its
        /// grid on tags 6 and 7.
        /// </summary>
        private int _gridX;

        [ProtoMember(5, IsRequired = true, Name = @"gridX", DataFormat = DataFormat.TwosComplement)]
        public int gridX
        {
            get { return _gridX; }
            set { _gridX = value; }
        }

        private int _gridY;

        [ProtoMember(6, IsRequired = true, Name = @"gridY", DataFormat = DataFormat.TwosComplement)]
        public int gridY
        {
            get { return _gridY; }
            set { _gridY = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
