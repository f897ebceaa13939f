/*
 * Gives an alliance and a switch value as required varints, under tags 1 and 2.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Turns automatic acceptance of applicants on (1) or off (0).
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_league_auto_accept_request")]
    public class c2s_league_auto_accept_request : IExtensible
    {
        private uint _league_id;
        [ProtoMember(1, IsRequired = true, Name = @"league_id", DataFormat = DataFormat.TwosComplement)]
        public uint league_id
        {
            get { return _league_id; }
            set { _league_id = value; }
        }

        /// <summary>
        /// An int rather than a bool: 1 is sent as the byte 0x01 after key 0x10, and 0 is still
        /// written because the field is required.
        /// </summary>
        private int _auto_accept;
        [ProtoMember(2, IsRequired = true, Name = @"auto_accept", DataFormat = DataFormat.TwosComplement)]
        public int auto_accept
        {
            get { return _auto_accept; }
            set { _auto_accept = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
