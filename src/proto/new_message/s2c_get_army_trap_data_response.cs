/*
 * Returns a city's troop or trap counts as army_num_info entries together with an optional reserve
 * string, the internal_operate_type, the city_id and two signed speed values. Only reserve is
 * optional; the other scalars are required and always written, and the list is written only when
 * it has entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Troops or traps of a city.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_get_army_trap_data_response")]
    public class s2c_get_army_trap_data_response : IExtensible
    {
        private readonly List<army_num_info> _army_list = new List<army_num_info>();

        [ProtoMember(1, Name = @"army_list", DataFormat = DataFormat.Default)]
        public List<army_num_info> army_list
        {
            get { return _army_list; }
        }

        /// <summary>
        /// Starts as the empty string, and because DefaultValue matches it, an empty reserve is
        /// left out of the encoding and reads back as empty rather than null.
        /// </summary>
        private string _reserve = "";

        [ProtoMember(2, IsRequired = false, Name = @"reserve", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string reserve
        {
            get { return _reserve; }
            set { _reserve = value; }
        }

        private internal_operate_type _oper_type;

        [ProtoMember(3, IsRequired = true, Name = @"oper_type", DataFormat = DataFormat.TwosComplement)]
        public internal_operate_type oper_type
        {
            get { return _oper_type; }
            set { _oper_type = value; }
        }

        private uint _city_id;

        [ProtoMember(4, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        /// <summary>
        /// expend_speed and time_speed are signed; a negative value such as -5 costs ten bytes as a
        /// TwosComplement varint.
        /// </summary>
        private int _expend_speed;

        [ProtoMember(5, IsRequired = true, Name = @"expend_speed", DataFormat = DataFormat.TwosComplement)]
        public int expend_speed
        {
            get { return _expend_speed; }
            set { _expend_speed = value; }
        }

        private int _time_speed;

        [ProtoMember(6, IsRequired = true, Name = @"time_speed", DataFormat = DataFormat.TwosComplement)]
        public int time_speed
        {
            get { return _time_speed; }
            set { _time_speed = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
