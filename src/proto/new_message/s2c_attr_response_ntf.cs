/*
 * Identifies its target with three required ids and lists attr_info entries at tag 4. The ids are
 * a 64-bit user_id, a city_id and a hero_id. All three ids are always written, even as zero, so
 * the encoding alone cannot tell an unset id from a 0 sent on purpose.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Attribute values of a user, city or hero.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_attr_response_ntf")]
    public class s2c_attr_response_ntf : IExtensible
    {
        /// <summary>
        /// A ulong, wider than the uint city and hero ids, so values past 4,294,967,295 fit only
        /// here.
        /// </summary>
        private ulong _user_id;

        [ProtoMember(1, IsRequired = true, Name = @"user_id", DataFormat = DataFormat.TwosComplement)]
        public ulong user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }

        private uint _city_id;

        [ProtoMember(2, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        private uint _hero_id;

        [ProtoMember(3, IsRequired = true, Name = @"hero_id", DataFormat = DataFormat.TwosComplement)]
        public uint hero_id
        {
            get { return _hero_id; }
            set { _hero_id = value; }
        }

        /// <summary>
        /// Read-only and initialized here, so attr is never null, even when no tag 4 entries
        /// arrive.
        /// </summary>
        private readonly List<attr_info> _attr = new List<attr_info>();

        [ProtoMember(4, Name = @"attr", DataFormat = DataFormat.Default)]
        public List<attr_info> attr
        {
            get { return _attr; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
