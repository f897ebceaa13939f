/*
 * Describes a relic's holder with four required fields: two strings, an unsigned kingdom and a
 * signed end time, all passed through protobuf-net unchanged. LegendInfo embeds it as the optional
 * hold_info.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Who holds a legendary relic, and until when.
    /// </summary>
    [Serializable, ProtoContract(Name = @"LegendHoldInfo")]
    public class LegendHoldInfo : IExtensible
    {
        /// <summary>
        /// Both strings start empty, so a new instance writes empty strings rather than null for
        /// the required fields 1 and 2.
        /// </summary>
        private string _player_name = "";
        [ProtoMember(1, IsRequired = true, Name = @"player_name", DataFormat = DataFormat.Default)]
        public string player_name
        {
            get { return _player_name; }
            set { _player_name = value; }
        }

        private string _league_tag = "";
        [ProtoMember(2, IsRequired = true, Name = @"league_tag", DataFormat = DataFormat.Default)]
        public string league_tag
        {
            get { return _league_tag; }
            set { _league_tag = value; }
        }

        private uint _hold_kingdom;
        [ProtoMember(3, IsRequired = true, Name = @"hold_kingdom", DataFormat = DataFormat.TwosComplement)]
        public uint hold_kingdom
        {
            get { return _hold_kingdom; }
            set { _hold_kingdom = value; }
        }

        /// <summary>
        /// end_time is a signed int, so a negative value would take ten bytes as a TwosComplement
        /// varint.
        /// </summary>
        private int _end_time;
        [ProtoMember(4, IsRequired = true, Name = @"end_time", DataFormat = DataFormat.TwosComplement)]
        public int end_time
        {
            get { return _end_time; }
            set { _end_time = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
