/*
 * Answer to a help request that echoes the queue's city_id, operate_type and progress_id after the
 * status code. These three fields match those of the time-change notification.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The time queue help was asked for.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_league_help_response")]
    public class s2c_league_help_response : IExtensible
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

        /// <summary>
        /// All four fields are required, so a zero city_id, operate_type or progress_id is still
        /// written rather than omitted.
        /// </summary>
        private int _operate_type;
        [ProtoMember(3, IsRequired = true, Name = @"operate_type", DataFormat = DataFormat.TwosComplement)]
        public int operate_type
        {
            get { return _operate_type; }
            set { _operate_type = value; }
        }

        /// <summary>
        /// A ulong sent as an unsigned varint, so an id above 2^63 keeps its value because no sign
        /// conversion happens.
        /// </summary>
        private ulong _progress_id;
        [ProtoMember(4, IsRequired = true, Name = @"progress_id", DataFormat = DataFormat.TwosComplement)]
        public ulong progress_id
        {
            get { return _progress_id; }
            set { _progress_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
