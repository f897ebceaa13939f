/*
 * Identifies one gift by a single signed 64-bit id.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Opens one alliance gift.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_league_gift_receive_request")]
    public class c2s_league_gift_receive_request : IExtensible
    {
        /// <summary>
        /// Under TwosComplement a negative id still round-trips correctly, but it takes ten bytes
        /// on the wire.
        /// </summary>
        private long _this_id;
        [ProtoMember(1, IsRequired = true, Name = @"this_id", DataFormat = DataFormat.TwosComplement)]
        public long this_id
        {
            get { return _this_id; }
            set { _this_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
