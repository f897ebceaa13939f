/*
 * Protobuf-net notify carrying a signed castle_type and two sub-messages, a CastleInfo and a
 * LeagueCastleInfo. All three are marked required.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// A castle has come to a map position: castle_type 0 a player castle, else a league castle.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_move_in_castle_notify")]
    public class s2c_move_in_castle_notify : IExtensible
    {
        /// <summary>
        /// Signed varint at tag 1. Any nonzero value, negatives included, counts as the league
        /// case.
        /// </summary>
        private int _castle_type;

        [ProtoMember(1, IsRequired = true, Name = @"castle_type", DataFormat = DataFormat.TwosComplement)]
        public int castle_type
        {
            get { return _castle_type; }
            set { _castle_type = value; }
        }

        private CastleInfo _castle_info;

        [ProtoMember(2, IsRequired = true, Name = @"castle_info", DataFormat = DataFormat.Default)]
        public CastleInfo castle_info
        {
            get { return _castle_info; }
            set { _castle_info = value; }
        }

        /// <summary>
        /// Neither sub-message has an initializer, so either one is null after reading if the
        /// sender left it out. Use castle_type to choose which one to read, and test it for null.
        /// </summary>
        private LeagueCastleInfo _league_castle;

        [ProtoMember(3, IsRequired = true, Name = @"league_castle", DataFormat = DataFormat.Default)]
        public LeagueCastleInfo league_castle
        {
            get { return _league_castle; }
            set { _league_castle = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
