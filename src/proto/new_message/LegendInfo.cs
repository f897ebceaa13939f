/*
 * Describes one legendary relic for protobuf-net: three required varints and an optional nested
 * LegendHoldInfo, with each accessor storing and returning its field unchanged.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// A legendary relic: state 1 when held, seconds to its refresh, and its holder.
    /// </summary>
    [Serializable, ProtoContract(Name = @"LegendInfo")]
    public class LegendInfo : IExtensible
    {
        private uint _relic_id;
        [ProtoMember(1, IsRequired = true, Name = @"relic_id", DataFormat = DataFormat.TwosComplement)]
        public uint relic_id
        {
            get { return _relic_id; }
            set { _relic_id = value; }
        }

        /// <summary>
        /// state is a plain int, and nothing here ties hold_info being set to state being 1, so
        /// readers should check hold_info for null.
        /// </summary>
        private int _state;
        [ProtoMember(2, IsRequired = true, Name = @"state", DataFormat = DataFormat.TwosComplement)]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }

        private int _refresh_time;
        [ProtoMember(3, IsRequired = true, Name = @"refresh_time", DataFormat = DataFormat.TwosComplement)]
        public int refresh_time
        {
            get { return _refresh_time; }
            set { _refresh_time = value; }
        }

        /// <summary>
        /// hold_info has no initializer and is left out of the message while null, so a relic with
        /// no holder is sent with fields 1 to 3 only.
        /// </summary>
        private LegendHoldInfo _hold_info;
        [ProtoMember(4, IsRequired = false, Name = @"hold_info", DataFormat = DataFormat.Default)]
        public LegendHoldInfo hold_info
        {
            get { return _hold_info; }
            set { _hold_info = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
