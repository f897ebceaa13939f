/*
 * Protobuf-net contract for a response with five required varint fields: unsigned error_code and
 * city_id, and signed pos_index, peopleNum and powerNum. Every field is written even at 0, and a
 * freshly constructed instance holds 0 in all of them.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_unlock_reward_response")]
    public class s2c_unlock_reward_response : IExtensible
    {
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        private uint _city_id;

        [ProtoMember(2, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        private int _pos_index;

        [ProtoMember(3, IsRequired = true, Name = @"pos_index", DataFormat = DataFormat.TwosComplement)]
        public int pos_index
        {
            get { return _pos_index; }
            set { _pos_index = value; }
        }

        private int _peopleNum;

        /// <summary>
        /// The wire uses the field numbers 4 and 5, not the names. Renaming the properties is
        /// harmless, but renumbering breaks agreement with the sender's schema.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"peopleNum", DataFormat = DataFormat.TwosComplement)]
        public int peopleNum
        {
            get { return _peopleNum; }
            set { _peopleNum = value; }
        }

        private int _powerNum;

        [ProtoMember(5, IsRequired = true, Name = @"powerNum", DataFormat = DataFormat.TwosComplement)]
        public int powerNum
        {
            get { return _powerNum; }
            set { _powerNum = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
