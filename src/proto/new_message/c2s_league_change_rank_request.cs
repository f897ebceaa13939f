/*
 * Names an alliance, a member by 64-bit user id, an op_type and a rank, as required varints under
 * tags 1 to 4.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Promotes (op_type 0) or demotes (op_type 1) a member from its current rank.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_league_change_rank_request")]
    public class c2s_league_change_rank_request : IExtensible
    {
        private uint _league_id;
        [ProtoMember(1, IsRequired = true, Name = @"league_id", DataFormat = DataFormat.TwosComplement)]
        public uint league_id
        {
            get { return _league_id; }
            set { _league_id = value; }
        }

        /// <summary>
        /// 64-bit here, unlike the uint league id in this message, so a large id may take up to ten
        /// bytes.
        /// </summary>
        private ulong _user_id;
        [ProtoMember(2, IsRequired = true, Name = @"user_id", DataFormat = DataFormat.TwosComplement)]
        public ulong user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }

        /// <summary>
        /// Required, so op_type 0 is written as key 0x18 and byte 0x00 rather than omitted, which
        /// keeps the promote case on the wire.
        /// </summary>
        private int _op_type;
        [ProtoMember(3, IsRequired = true, Name = @"op_type", DataFormat = DataFormat.TwosComplement)]
        public int op_type
        {
            get { return _op_type; }
            set { _op_type = value; }
        }

        /// <summary>
        /// Signed: a rank of 3 takes one byte and a negative rank takes ten. A rank of 0 is still
        /// written under key 0x20.
        /// </summary>
        private int _league_rank;
        [ProtoMember(4, IsRequired = true, Name = @"league_rank", DataFormat = DataFormat.TwosComplement)]
        public int league_rank
        {
            get { return _league_rank; }
            set { _league_rank = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
