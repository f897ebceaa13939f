/*
 * Selects whose attributes to fetch by city, user and hero ids, which are required and so written
 * on every send, and lists the wanted attribute ids in a repeated field.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for attributes of a user, city or hero.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_attr_request")]
    public class c2s_attr_request : IExtensible
    {
        private uint _city_id;

        [ProtoMember(1, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        private ulong _user_id;

        [ProtoMember(2, IsRequired = true, Name = @"user_id", DataFormat = DataFormat.TwosComplement)]
        public ulong user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }

        private uint _hero_id;

        [ProtoMember(3, IsRequired = true, Name = @"hero_id", DataFormat = DataFormat.TwosComplement)]
        public uint hero_id
        {
            get { return _hero_id; }
            set { _hero_id = value; }
        }

        /// <summary>
        /// Attr is not packed, so each id goes out as its own key 0x20 plus a varint, and an empty
        /// list sends no field 4. An id such as 106 takes one byte, so two such ids cost four bytes
        /// in all.
        /// </summary>
        private readonly List<long> _Attr = new List<long>();

        [ProtoMember(4, Name = @"Attr", DataFormat = DataFormat.TwosComplement)]
        public List<long> Attr
        {
            get { return _Attr; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
