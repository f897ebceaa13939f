/*
 * Returns the outcome of a reform request: error_id, the SystemType involved, a left_time
 * countdown value and a repeated list of CountrySystem entries.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_reform_system_response")]
    public class s2c_reform_system_response : IExtensible
    {
        private uint _error_id;

        [ProtoMember(1, IsRequired = true, Name = @"error_id", DataFormat = DataFormat.TwosComplement)]
        public uint error_id
        {
            get { return _error_id; }
            set { _error_id = value; }
        }

        private SystemType _type;

        /// <summary>
        /// The enum travels as its underlying integer, in a varint under field 2.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public SystemType type
        {
            get { return _type; }
            set { _type = value; }
        }

        private int _left_time;

        /// <summary>
        /// left_time is a signed int with TwosComplement, so a negative value such as -1 costs ten
        /// varint bytes rather than one.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"left_time", DataFormat = DataFormat.TwosComplement)]
        public int left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }

        /// <summary>
        /// Readonly and never null; decoding appends to it, and with no entries field 4 is simply
        /// absent.
        /// </summary>
        private readonly List<CountrySystem> _system_list = new List<CountrySystem>();

        [ProtoMember(4, Name = @"system_list", DataFormat = DataFormat.Default)]
        public List<CountrySystem> system_list
        {
            get { return _system_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
