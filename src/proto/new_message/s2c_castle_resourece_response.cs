/*
 * Carries one city's state as nested messages and one scalar. There are six res_info values (food,
 * sliver, wood, stone, iron and population), a magic_info value and a signed 64-bit expendFood.
 * Each member is required and has its own tag from 1 to 9, which protobuf-net uses to match fields
 * on the wire. Property names can change, but the numbers cannot change without breaking the peer.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Resources, population and magic of a castle.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_castle_resourece_response")]
    public class s2c_castle_resourece_response : IExtensible
    {
        private uint _city_id;

        [ProtoMember(1, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        /// <summary>
        /// Nested message fields start null on a new instance. They are filled only by assignment
        /// or by decoding a reply that carries them.
        /// </summary>
        private res_info _food;

        [ProtoMember(2, IsRequired = true, Name = @"food", DataFormat = DataFormat.Default)]
        public res_info food
        {
            get { return _food; }
            set { _food = value; }
        }

        private res_info _sliver;

        [ProtoMember(3, IsRequired = true, Name = @"sliver", DataFormat = DataFormat.Default)]
        public res_info sliver
        {
            get { return _sliver; }
            set { _sliver = value; }
        }

        private res_info _wood;

        [ProtoMember(4, IsRequired = true, Name = @"wood", DataFormat = DataFormat.Default)]
        public res_info wood
        {
            get { return _wood; }
            set { _wood = value; }
        }

        private res_info _stone;

        [ProtoMember(5, IsRequired = true, Name = @"stone", DataFormat = DataFormat.Default)]
        public res_info stone
        {
            get { return _stone; }
            set { _stone = value; }
        }

        private res_info _iron;

        [ProtoMember(6, IsRequired = true, Name = @"iron", DataFormat = DataFormat.Default)]
        public res_info iron
        {
            get { return _iron; }
            set { _iron = value; }
        }

        private res_info _population;

        [ProtoMember(7, IsRequired = true, Name = @"population", DataFormat = DataFormat.Default)]
        public res_info population
        {
            get { return _population; }
            set { _population = value; }
        }

        /// <summary>
        /// A long in plain varint form: values up to about 9.2e18 fit, and any negative value takes
        /// ten bytes.
        /// </summary>
        private long _expendFood;

        [ProtoMember(8, IsRequired = true, Name = @"expendFood", DataFormat = DataFormat.TwosComplement)]
        public long expendFood
        {
            get { return _expendFood; }
            set { _expendFood = value; }
        }

        /// <summary>
        /// Unlike the res_info members this one is a magic_info, so it decodes into a differently
        /// shaped nested message.
        /// </summary>
        private magic_info _magic;

        [ProtoMember(9, IsRequired = true, Name = @"magic", DataFormat = DataFormat.Default)]
        public magic_info magic
        {
            get { return _magic; }
            set { _magic = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
