/*
 * Pairs a required heroid with a repeated list of EquipData at tag 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The equipment a hero wears.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_get_hero_equip_response")]
    public class s2c_get_hero_equip_response : IExtensible
    {
        /// <summary>
        /// Unsigned varint at tag 1, written even when zero.
        /// </summary>
        private uint _heroid;

        [ProtoMember(1, IsRequired = true, Name = @"heroid", DataFormat = DataFormat.TwosComplement)]
        public uint heroid
        {
            get { return _heroid; }
            set { _heroid = value; }
        }

        /// <summary>
        /// Readonly and created empty; protobuf-net appends each decoded EquipData, so a reply with
        /// no equipment decodes to an empty list rather than null.
        /// </summary>
        private readonly List<EquipData> _equiplist = new List<EquipData>();

        [ProtoMember(2, Name = @"equiplist", DataFormat = DataFormat.Default)]
        public List<EquipData> equiplist
        {
            get { return _equiplist; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
