/*
 * Protobuf-net reply holding a result code and two signed levels, cur_level and max_level. All
 * three are required, so each is written even when it is zero.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_league_upgrade_response")]
    public class s2c_league_upgrade_response : IExtensible
    {
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// Signed varint without zigzag: a level of 12 takes one byte, but any negative value takes
        /// ten.
        /// </summary>
        private int _cur_level;

        [ProtoMember(2, IsRequired = true, Name = @"cur_level", DataFormat = DataFormat.TwosComplement)]
        public int cur_level
        {
            get { return _cur_level; }
            set { _cur_level = value; }
        }

        /// <summary>
        /// Set independently of cur_level; the contract does not tie the two values together.
        /// </summary>
        private int _max_level;

        [ProtoMember(3, IsRequired = true, Name = @"max_level", DataFormat = DataFormat.TwosComplement)]
        public int max_level
        {
            get { return _max_level; }
            set { _max_level = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
