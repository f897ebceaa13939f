/*
 * Carries one hero id as required varint field 1.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for the equipment a hero wears.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_get_hero_equip_request")]
    public class c2s_get_hero_equip_request : IExtensible
    {
        /// <summary>
        /// A hero id of 127 fits in one byte, but 128 needs two, since each varint byte holds seven
        /// bits.
        /// </summary>
        private uint _heroid;

        [ProtoMember(1, IsRequired = true, Name = @"heroid", DataFormat = DataFormat.TwosComplement)]
        public uint heroid
        {
            get { return _heroid; }
            set { _heroid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
