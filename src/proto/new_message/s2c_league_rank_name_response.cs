/*
 * Answer to renaming a rank: a status code, the renamed rank_level as a signed int, and the rank's
 * new name.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The rank renamed.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_league_rank_name_response")]
    public class s2c_league_rank_name_response : IExtensible
    {
        private uint _error_code;
        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        private int _rank_level;
        [ProtoMember(2, IsRequired = true, Name = @"rank_level", DataFormat = DataFormat.TwosComplement)]
        public int rank_level
        {
            get { return _rank_level; }
            set { _rank_level = value; }
        }

        /// <summary>
        /// Initialized to an empty string so rank_name is non-null on a new object. Because the
        /// field is required, it is written even when empty, as tag 0x1A followed by length 0x00.
        /// </summary>
        private string _rank_name = "";
        [ProtoMember(3, IsRequired = true, Name = @"rank_name", DataFormat = DataFormat.Default)]
        public string rank_name
        {
            get { return _rank_name; }
            set { _rank_name = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
