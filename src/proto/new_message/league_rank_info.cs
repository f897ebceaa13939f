/*
 * Describes one rank entry of an alliance as a protobuf-net message with a level, a default marker
 * and a name, all required.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"league_rank_info")]
    public class league_rank_info : IExtensible
    {
        private int _rank_level;

        [ProtoMember(1, IsRequired = true, Name = @"rank_level", DataFormat = DataFormat.TwosComplement)]
        public int rank_level
        {
            get { return _rank_level; }
            set { _rank_level = value; }
        }

        /// <summary>
        /// is_default is an int, not a bool, so values other than 0 and 1 pass through
        /// serialization unchanged.
        /// </summary>
        private int _is_default;

        [ProtoMember(2, IsRequired = true, Name = @"is_default", DataFormat = DataFormat.TwosComplement)]
        public int is_default
        {
            get { return _is_default; }
            set { _is_default = value; }
        }

        /// <summary>
        /// Starts empty rather than null, so a new entry always has a string to write.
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
