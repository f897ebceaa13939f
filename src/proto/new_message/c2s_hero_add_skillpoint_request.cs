/*
 * Names a hero and one of its skills as two required uint varints, under tags 1 and 2.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Adds a point to a hero skill.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_hero_add_skillpoint_request")]
    public class c2s_hero_add_skillpoint_request : IExtensible
    {
        private uint _heroid;

        [ProtoMember(1, IsRequired = true, Name = @"heroid", DataFormat = DataFormat.TwosComplement)]
        public uint heroid
        {
            get { return _heroid; }
            set { _heroid = value; }
        }

        /// <summary>
        /// If left unset, both ids stay 0 and are still written, because the fields are required.
        /// </summary>
        private uint _hero_skillID;

        /// <summary>
        /// As a varint under tag 2, this field's key byte is 0x10.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"hero_skillID", DataFormat = DataFormat.TwosComplement)]
        public uint hero_skillID
        {
            get { return _hero_skillID; }
            set { _hero_skillID = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
