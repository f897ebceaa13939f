/*
 * Carries the server's reply to a block request as four required protobuf fields tagged 1 to 4.
 * protobuf-net matches fields on the wire by these tag numbers, not by property names. Renaming a
 * property keeps the format, but changing a tag breaks it with the peer.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The block change made.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_block_player_or_league_response")]
    public class s2c_block_player_or_league_response : IExtensible
    {
        private uint _error_code;
        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        private int _deal_type;
        /// <summary>
        /// deal_type and block_type are signed ints in plain varint form, so a negative value takes
        /// ten bytes on the wire.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"deal_type", DataFormat = DataFormat.TwosComplement)]
        public int deal_type
        {
            get { return _deal_type; }
            set { _deal_type = value; }
        }

        private int _block_type;
        [ProtoMember(3, IsRequired = true, Name = @"block_type", DataFormat = DataFormat.TwosComplement)]
        public int block_type
        {
            get { return _block_type; }
            set { _block_type = value; }
        }

        private ulong _target_id;
        [ProtoMember(4, IsRequired = true, Name = @"target_id", DataFormat = DataFormat.TwosComplement)]
        public ulong target_id
        {
            get { return _target_id; }
            set { _target_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
