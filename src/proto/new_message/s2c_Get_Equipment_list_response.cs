/*
 * Pairs a required error_code with a repeated EquipmentInfo list. The code is written on every
 * serialize, while an empty list adds nothing. An instance with only error_code set below 128 is
 * therefore two bytes long.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The equipment list.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_Get_Equipment_list_response")]
    public class s2c_Get_Equipment_list_response : IExtensible
    {
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// Read-only and initialized here, so equipment_list is never null, even when tag 2 was
        /// absent.
        /// </summary>
        private readonly List<EquipmentInfo> _equipment_list = new List<EquipmentInfo>();

        [ProtoMember(2, Name = @"equipment_list", DataFormat = DataFormat.Default)]
        public List<EquipmentInfo> equipment_list
        {
            get { return _equipment_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
