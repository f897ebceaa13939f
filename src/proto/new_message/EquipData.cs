/*
 * Links a slot number to an optional nested EquipmentInfo for protobuf-net. pos is required, while
 * equip is left out of the message when it is null.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// An equipment worn by a hero and its slot (EquipPos).
    /// </summary>
    [Serializable, ProtoContract(Name = @"EquipData")]
    public class EquipData : IExtensible
    {
        private uint _pos;
        [ProtoMember(1, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
        public uint pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        /// <summary>
        /// equip has no initializer, so an empty slot can be sent with only pos set.
        /// </summary>
        private EquipmentInfo _equip;
        [ProtoMember(2, IsRequired = false, Name = @"equip", DataFormat = DataFormat.Default)]
        public EquipmentInfo equip
        {
            get { return _equip; }
            set { _equip = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
