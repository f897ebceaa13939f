/*
 * Protobuf layout: the status code is in field 1, the gifts are repeated in field 2, and now, a
 * 64-bit time value, is in field 3.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The player's alliance gifts and the server time they are measured against.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_league_gift_list_response")]
    public class s2c_league_gift_list_response : IExtensible
    {
        private uint _error_code;
        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// The list has no setter: protobuf-net adds each decoded AllianceGift to this existing
        /// list, so it is empty rather than null when no gifts arrive. Packing is not enabled, so
        /// each gift is written with its own field-2 tag.
        /// </summary>
        private readonly List<AllianceGift> _gift_list = new List<AllianceGift>();
        [ProtoMember(2, Name = @"gift_list", DataFormat = DataFormat.Default)]
        public List<AllianceGift> gift_list
        {
            get { return _gift_list; }
        }

        private long _now;
        [ProtoMember(3, IsRequired = true, Name = @"now", DataFormat = DataFormat.TwosComplement)]
        public long now
        {
            get { return _now; }
            set { _now = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
