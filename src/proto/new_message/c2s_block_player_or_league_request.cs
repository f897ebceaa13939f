/*
 * Encodes a block action as three required protobuf-net fields: two small signed codes and a
 * 64-bit target id, which names a player or an alliance depending on block_type.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Blocks (deal_type 1) or unblocks (2) a player (block_type 1) or an alliance (2).
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_block_player_or_league_request")]
    public class c2s_block_player_or_league_request : IExtensible
    {
        private int _deal_type;
        [ProtoMember(1, IsRequired = true, Name = @"deal_type", DataFormat = DataFormat.TwosComplement)]
        public int deal_type
        {
            get { return _deal_type; }
            set { _deal_type = value; }
        }

        /// <summary>
        /// Codes other than 1 and 2 are not rejected here; whatever int is set is sent as given.
        /// </summary>
        private int _block_type;
        [ProtoMember(2, IsRequired = true, Name = @"block_type", DataFormat = DataFormat.TwosComplement)]
        public int block_type
        {
            get { return _block_type; }
            set { _block_type = value; }
        }

        /// <summary>
        /// Blocking player 123456 gives the bytes 0x08 0x01 0x10 0x01 0x18 0xC0 0xC4 0x07, with the
        /// id split into three 7-bit groups, low group first.
        /// </summary>
        private ulong _target_id;
        [ProtoMember(3, IsRequired = true, Name = @"target_id", DataFormat = DataFormat.TwosComplement)]
        public ulong target_id
        {
            get { return _target_id; }
            set { _target_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
