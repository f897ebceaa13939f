/*
 * Reports one buff for one castle: an unsigned castle_id and buff_id plus a signed buff_state, all
 * required and written on every serialize.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_Self_City_Buff_Response")]
    public class s2c_Self_City_Buff_Response : IExtensible
    {
        private uint _castle_id;

        [ProtoMember(1, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint castle_id
        {
            get { return _castle_id; }
            set { _castle_id = value; }
        }

        private uint _buff_id;

        [ProtoMember(2, IsRequired = true, Name = @"buff_id", DataFormat = DataFormat.TwosComplement)]
        public uint buff_id
        {
            get { return _buff_id; }
            set { _buff_id = value; }
        }

        /// <summary>
        /// A signed int, so negative states are allowed; as a TwosComplement varint, -1 takes ten
        /// bytes, while 0 and 1 take one.
        /// </summary>
        private int _buff_state;

        [ProtoMember(3, IsRequired = true, Name = @"buff_state", DataFormat = DataFormat.TwosComplement)]
        public int buff_state
        {
            get { return _buff_state; }
            set { _buff_state = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
