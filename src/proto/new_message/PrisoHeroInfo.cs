/*
 * Describes one imprisoned hero and its owner as a protobuf-net message of five required fields:
 * three strings, a uint level and an int icon.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// One hero held in a castle's prison, with the player who owns it.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PrisoHeroInfo")]
    public class PrisoHeroInfo : IExtensible
    {
        /// <summary>
        /// Unlike the strings in the other messages here, hero_name, owner_name and owner_tag have
        /// no initializer. On a fresh instance they are null until they are set or read from the
        /// wire.
        /// </summary>
        private string _hero_name;

        [ProtoMember(1, IsRequired = true, Name = @"hero_name", DataFormat = DataFormat.Default)]
        public string hero_name
        {
            get { return _hero_name; }
            set { _hero_name = value; }
        }

        /// <summary>
        /// hero_level is unsigned, so it cannot go below 0. A level of 60, for example, goes out as
        /// 0x10 0x3C.
        /// </summary>
        private uint _hero_level;

        [ProtoMember(2, IsRequired = true, Name = @"hero_level", DataFormat = DataFormat.TwosComplement)]
        public uint hero_level
        {
            get { return _hero_level; }
            set { _hero_level = value; }
        }

        /// <summary>
        /// hero_icon is signed, unlike hero_level, so a negative icon value would take ten varint
        /// bytes.
        /// </summary>
        private int _hero_icon;

        [ProtoMember(3, IsRequired = true, Name = @"hero_icon", DataFormat = DataFormat.TwosComplement)]
        public int hero_icon
        {
            get { return _hero_icon; }
            set { _hero_icon = value; }
        }

        private string _owner_name;

        [ProtoMember(4, IsRequired = true, Name = @"owner_name", DataFormat = DataFormat.Default)]
        public string owner_name
        {
            get { return _owner_name; }
            set { _owner_name = value; }
        }

        private string _owner_tag;

        [ProtoMember(5, IsRequired = true, Name = @"owner_tag", DataFormat = DataFormat.Default)]
        public string owner_tag
        {
            get { return _owner_tag; }
            set { _owner_tag = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
