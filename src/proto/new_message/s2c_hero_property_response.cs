/*
 * Reply message for protobuf-net listing EquipProperty entries at field 1 and the unsigned heroid
 * at field 2 they belong to.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The properties of a hero.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_hero_property_response")]
    public class s2c_hero_property_response : IExtensible
    {
        /// <summary>
        /// The repeated list has the lower field number; protobuf-net writes members in
        /// field-number order, so heroid follows it on the wire.
        /// </summary>
        private readonly List<EquipProperty> _hero_property = new List<EquipProperty>();

        [ProtoMember(1, Name = @"hero_property", DataFormat = DataFormat.Default)]
        public List<EquipProperty> hero_property
        {
            get { return _hero_property; }
        }

        private uint _heroid;

        [ProtoMember(2, IsRequired = true, Name = @"heroid", DataFormat = DataFormat.TwosComplement)]
        public uint heroid
        {
            get { return _heroid; }
            set { _heroid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
