/*
 * Holds the reply to a castle upgrade: a signed error_id, city_level, an unsigned city_id and a
 * signed city_race, under tags 1 to 4.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The castle level and race after an upgrade.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_castle_upgrage_response")]
    public class s2c_castle_upgrage_response : IExtensible
    {
        /// <summary>
        /// error_id is an int, while several sibling replies use a uint error_code. Handlers must
        /// read the field each message actually declares.
        /// </summary>
        private int _error_id;

        [ProtoMember(1, IsRequired = true, Name = @"error_id", DataFormat = DataFormat.TwosComplement)]
        public int error_id
        {
            get { return _error_id; }
            set { _error_id = value; }
        }

        private int _city_level;

        [ProtoMember(2, IsRequired = true, Name = @"city_level", DataFormat = DataFormat.TwosComplement)]
        public int city_level
        {
            get { return _city_level; }
            set { _city_level = value; }
        }

        private uint _city_id;

        [ProtoMember(3, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        /// <summary>
        /// city_race is signed here, while the race-change reply carries race as a uint, so code
        /// moving a value between them must convert it.
        /// </summary>
        private int _city_race;

        [ProtoMember(4, IsRequired = true, Name = @"city_race", DataFormat = DataFormat.TwosComplement)]
        public int city_race
        {
            get { return _city_race; }
            set { _city_race = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
