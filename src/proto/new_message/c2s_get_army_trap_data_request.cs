/*
 * Pairs a city id with an internal_operate_type value, both required varint fields under tags 1
 * and 2.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for the troops or traps of a city.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_get_army_trap_data_request")]
    public class c2s_get_army_trap_data_request : IExtensible
    {
        private uint _city_id;

        [ProtoMember(1, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        /// <summary>
        /// Enum field: protobuf-net writes its numeric value, so renumbering the members of
        /// internal_operate_type changes what is sent.
        /// </summary>
        private internal_operate_type _oper_type;

        [ProtoMember(2, IsRequired = true, Name = @"oper_type", DataFormat = DataFormat.TwosComplement)]
        public internal_operate_type oper_type
        {
            get { return _oper_type; }
            set { _oper_type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
