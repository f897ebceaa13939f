/*
 * Protobuf message with two required fields: a 64-bit last_logout_time in field 1 and an int
 * impeach_cost in field 2. It has no status code.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_league_impeach_info_response")]
    public class s2c_league_impeach_info_response : IExtensible
    {
        /// <summary>
        /// Stored as a 64-bit varint and written even when 0, because the field is required.
        /// </summary>
        private long _last_logout_time;

        [ProtoMember(1, IsRequired = true, Name = @"last_logout_time", DataFormat = DataFormat.TwosComplement)]
        public long last_logout_time
        {
            get { return _last_logout_time; }
            set { _last_logout_time = value; }
        }

        private int _impeach_cost;

        /// <summary>
        /// A negative cost would still decode, but as a signed varint it would take ten bytes.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"impeach_cost", DataFormat = DataFormat.TwosComplement)]
        public int impeach_cost
        {
            get { return _impeach_cost; }
            set { _impeach_cost = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
