/*
 * Holds one castle's map state as a protobuf-net message with sixteen required fields: owner,
 * castle, league, kingdom, move and buff flags, grid position and a free-form extend string. Every
 * accessor just reads or writes its backing field, so nothing is checked or parsed here, and the
 * JSON in extend stays a raw string for the caller to decode. All string fields start as empty
 * strings, so a freshly built CastleInfo holds no null in them.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// A player castle on the map. extend is a JSON object: last_defence, loseinfo, power,
    /// has_6relic, relic_count, result, and optionally last_march and has_captive.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CastleInfo")]
    public class CastleInfo : IExtensible
    {
        /// <summary>
        /// userID is the only 64-bit field here; as a varint it takes one byte below 128 and up to
        /// ten bytes for the largest ulong values.
        /// </summary>
        private ulong _userID;

        [ProtoMember(1, IsRequired = true, Name = @"userID", DataFormat = DataFormat.TwosComplement)]
        public ulong userID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        private string _userName = "";

        [ProtoMember(2, IsRequired = true, Name = @"userName", DataFormat = DataFormat.Default)]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        private uint _castle_id;

        [ProtoMember(3, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint castle_id
        {
            get { return _castle_id; }
            set { _castle_id = value; }
        }

        private string _castle_Name = "";

        [ProtoMember(4, IsRequired = true, Name = @"castle_Name", DataFormat = DataFormat.Default)]
        public string castle_Name
        {
            get { return _castle_Name; }
            set { _castle_Name = value; }
        }

        private int _castle_Lv;

        [ProtoMember(5, IsRequired = true, Name = @"castle_Lv", DataFormat = DataFormat.TwosComplement)]
        public int castle_Lv
        {
            get { return _castle_Lv; }
            set { _castle_Lv = value; }
        }

        private string _leagueName = "";

        [ProtoMember(6, IsRequired = true, Name = @"leagueName", DataFormat = DataFormat.Default)]
        public string leagueName
        {
            get { return _leagueName; }
            set { _leagueName = value; }
        }

        private string _league_flag = "";

        [ProtoMember(7, IsRequired = true, Name = @"league_flag", DataFormat = DataFormat.Default)]
        public string league_flag
        {
            get { return _league_flag; }
            set { _league_flag = value; }
        }

        /// <summary>
        /// league_id is set separately from leagueName and league_flag, and nothing here keeps the
        /// three consistent.
        /// </summary>
        private uint _league_id;

        [ProtoMember(8, IsRequired = true, Name = @"league_id", DataFormat = DataFormat.TwosComplement)]
        public uint league_id
        {
            get { return _league_id; }
            set { _league_id = value; }
        }

        private uint _kingID;

        [ProtoMember(9, IsRequired = true, Name = @"kingID", DataFormat = DataFormat.TwosComplement)]
        public uint kingID
        {
            get { return _kingID; }
            set { _kingID = value; }
        }

        /// <summary>
        /// MoveCastleType is a plain int with no values defined in this message, so its meaning
        /// comes from the code that reads it.
        /// </summary>
        private int _MoveCastleType;

        [ProtoMember(10, IsRequired = true, Name = @"MoveCastleType", DataFormat = DataFormat.TwosComplement)]
        public int MoveCastleType
        {
            get { return _MoveCastleType; }
            set { _MoveCastleType = value; }
        }

        /// <summary>
        /// The three buff flags are written even when false because they are required; false
        /// encodes as a single zero byte after the key.
        /// </summary>
        private bool _gainBuff;

        [ProtoMember(11, IsRequired = true, Name = @"gainBuff", DataFormat = DataFormat.Default)]
        public bool gainBuff
        {
            get { return _gainBuff; }
            set { _gainBuff = value; }
        }

        private bool _debuff;

        [ProtoMember(12, IsRequired = true, Name = @"debuff", DataFormat = DataFormat.Default)]
        public bool debuff
        {
            get { return _debuff; }
            set { _debuff = value; }
        }

        private bool _protected_buff;

        [ProtoMember(13, IsRequired = true, Name = @"protected_buff", DataFormat = DataFormat.Default)]
        public bool protected_buff
        {
            get { return _protected_buff; }
            set { _protected_buff = value; }
        }

        /// <summary>
        /// gridX and gridY are signed ints with TwosComplement, so a negative coordinate costs ten
        /// bytes on the wire.
        /// </summary>
        private int _gridX;

        [ProtoMember(14, IsRequired = true, Name = @"gridX", DataFormat = DataFormat.TwosComplement)]
        public int gridX
        {
            get { return _gridX; }
            set { _gridX = value; }
        }

        private int _gridY;

        [ProtoMember(15, IsRequired = true, Name = @"gridY", DataFormat = DataFormat.TwosComplement)]
        public int gridY
        {
            get { return _gridY; }
            set { _gridY = value; }
        }

        /// <summary>
        /// Field 16 is the first tag above 15, so its key takes two bytes: (16 &lt;&lt; 3) | 2 =
        /// 130, written as 0x82 0x01 before the length-prefixed string.
        /// </summary>
        private string _extend = "";

        [ProtoMember(16, IsRequired = true, Name = @"extend", DataFormat = DataFormat.Default)]
        public string extend
        {
            get { return _extend; }
            set { _extend = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
