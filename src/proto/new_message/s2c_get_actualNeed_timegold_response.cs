/*
 * Reports the cost of finishing an operation right away: a signed error_id, the city_id, the
 * op_type code, and the actual_gold and actual_time amounts. All five fields are required varints,
 * written even when zero.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Gold and time needed to finish an operation at once.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_get_actualNeed_timegold_response")]
    public class s2c_get_actualNeed_timegold_response : IExtensible
    {
        private int _error_id;

        [ProtoMember(1, IsRequired = true, Name = @"error_id", DataFormat = DataFormat.TwosComplement)]
        public int error_id
        {
            get { return _error_id; }
            set { _error_id = value; }
        }

        private uint _city_id;

        [ProtoMember(2, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        /// <summary>
        /// A plain int code rather than an enum, so this class gives no meaning to its values.
        /// </summary>
        private int _op_type;

        [ProtoMember(3, IsRequired = true, Name = @"op_type", DataFormat = DataFormat.TwosComplement)]
        public int op_type
        {
            get { return _op_type; }
            set { _op_type = value; }
        }

        /// <summary>
        /// Both amounts are signed ints at tags 4 and 5; nothing here limits them to zero or above.
        /// </summary>
        private int _actual_gold;

        [ProtoMember(4, IsRequired = true, Name = @"actual_gold", DataFormat = DataFormat.TwosComplement)]
        public int actual_gold
        {
            get { return _actual_gold; }
            set { _actual_gold = value; }
        }

        private int _actual_time;

        [ProtoMember(5, IsRequired = true, Name = @"actual_time", DataFormat = DataFormat.TwosComplement)]
        public int actual_time
        {
            get { return _actual_time; }
            set { _actual_time = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
