/*
 * Reports, for one city_id and attr_type, seven separate signed bonus fields at tags 3 to 9. All
 * nine fields are required and written every time, in tag order. The class only carries the parts
 * and does no summing. For example, a reader adding tech_add 10 and vip_add 5, with the rest 0,
 * would get 15.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Bonuses on a resource by source.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_attribute_addition_response")]
    public class s2c_attribute_addition_response : IExtensible
    {
        private uint _city_id;

        [ProtoMember(1, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        private int _attr_type;

        [ProtoMember(2, IsRequired = true, Name = @"attr_type", DataFormat = DataFormat.TwosComplement)]
        public int attr_type
        {
            get { return _attr_type; }
            set { _attr_type = value; }
        }

        /// <summary>
        /// Each bonus is an int, and negative values are accepted; a -3 encodes as a ten-byte
        /// varint, more than the two bytes of 300.
        /// </summary>
        private int _tech_add;

        [ProtoMember(3, IsRequired = true, Name = @"tech_add", DataFormat = DataFormat.TwosComplement)]
        public int tech_add
        {
            get { return _tech_add; }
            set { _tech_add = value; }
        }

        private int _hero_add;

        [ProtoMember(4, IsRequired = true, Name = @"hero_add", DataFormat = DataFormat.TwosComplement)]
        public int hero_add
        {
            get { return _hero_add; }
            set { _hero_add = value; }
        }

        private int _system_add;

        [ProtoMember(5, IsRequired = true, Name = @"system_add", DataFormat = DataFormat.TwosComplement)]
        public int system_add
        {
            get { return _system_add; }
            set { _system_add = value; }
        }

        private int _race_add;

        [ProtoMember(6, IsRequired = true, Name = @"race_add", DataFormat = DataFormat.TwosComplement)]
        public int race_add
        {
            get { return _race_add; }
            set { _race_add = value; }
        }

        private int _itembuff_add;

        [ProtoMember(7, IsRequired = true, Name = @"itembuff_add", DataFormat = DataFormat.TwosComplement)]
        public int itembuff_add
        {
            get { return _itembuff_add; }
            set { _itembuff_add = value; }
        }

        private int _vip_add;

        [ProtoMember(8, IsRequired = true, Name = @"vip_add", DataFormat = DataFormat.TwosComplement)]
        public int vip_add
        {
            get { return _vip_add; }
            set { _vip_add = value; }
        }

        /// <summary>
        /// relic_add holds the last tag. Tag numbers must stay unique within a message, so any
        /// added field needs a number other than 1 to 9.
        /// </summary>
        private int _relic_add;

        [ProtoMember(9, IsRequired = true, Name = @"relic_add", DataFormat = DataFormat.TwosComplement)]
        public int relic_add
        {
            get { return _relic_add; }
            set { _relic_add = value; }
        }

        /// <summary>
        /// Returns null for any argument, so no extension store exists, and fields outside tags 1
        /// to 9 have nowhere to be held when read.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
