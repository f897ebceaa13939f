/*
 * Describes one spell cast on a castle as a protobuf-net message of two strings and two unsigned
 * ints. All four are marked required, so protobuf-net writes each of them even when it is empty or
 * zero.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// One spell cast on a castle: who cast it, which magic, and when (seconds since 1970).
    /// </summary>
    [Serializable, ProtoContract(Name = @"MagicRecordInfo")]
    public class MagicRecordInfo : IExtensible
    {
        /// <summary>
        /// Both strings start empty rather than null, so a record read before any field is set
        /// shows blank text.
        /// </summary>
        private string _league_tag = "";
        [ProtoMember(1, IsRequired = true, Name = @"league_tag", DataFormat = DataFormat.Default)]
        public string league_tag
        {
            get { return _league_tag; }
            set { _league_tag = value; }
        }

        private string _role_name = "";
        [ProtoMember(2, IsRequired = true, Name = @"role_name", DataFormat = DataFormat.Default)]
        public string role_name
        {
            get { return _role_name; }
            set { _role_name = value; }
        }

        private uint _magic_id;
        [ProtoMember(3, IsRequired = true, Name = @"magic_id", DataFormat = DataFormat.TwosComplement)]
        public uint magic_id
        {
            get { return _magic_id; }
            set { _magic_id = value; }
        }

        /// <summary>
        /// A uint holds up to 4294967295 seconds. A time such as 1700000000 exceeds 2^28, so as a
        /// varint it needs five bytes after the one-byte tag.
        /// </summary>
        private uint _magic_time;
        [ProtoMember(4, IsRequired = true, Name = @"magic_time", DataFormat = DataFormat.TwosComplement)]
        public uint magic_time
        {
            get { return _magic_time; }
            set { _magic_time = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
