/*
 * Message with no status code. It identifies a time queue by city_id, operate_type and
 * progress_id, the same three values the help answer carries, and supplies the queue's remaining
 * time. All four fields are required, so each is written even when zero.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Alliance help shortened a time queue; left_time is its new remaining time.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_league_help_change_time_notify")]
    public class s2c_league_help_change_time_notify : IExtensible
    {
        private uint _city_id;
        [ProtoMember(1, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        private int _operate_type;
        [ProtoMember(2, IsRequired = true, Name = @"operate_type", DataFormat = DataFormat.TwosComplement)]
        public int operate_type
        {
            get { return _operate_type; }
            set { _operate_type = value; }
        }

        /// <summary>
        /// An unsigned 64-bit id. TwosComplement for a ulong is a plain varint, so the full ulong
        /// range round-trips.
        /// </summary>
        private ulong _progress_id;
        [ProtoMember(3, IsRequired = true, Name = @"progress_id", DataFormat = DataFormat.TwosComplement)]
        public ulong progress_id
        {
            get { return _progress_id; }
            set { _progress_id = value; }
        }

        /// <summary>
        /// Signed, so a negative remaining time still decodes, but it takes ten bytes on the wire.
        /// </summary>
        private int _left_time;
        [ProtoMember(4, IsRequired = true, Name = @"left_time", DataFormat = DataFormat.TwosComplement)]
        public int left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
