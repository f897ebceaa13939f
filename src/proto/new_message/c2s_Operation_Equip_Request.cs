/*
 * Pairs an equipment id with an operation code as two required uint fields for protobuf-net. This
 * class gives no meaning to the operation code itself.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_Operation_Equip_Request")]
    public class c2s_Operation_Equip_Request : IExtensible
    {
        private uint _equip_id;

        [ProtoMember(1, IsRequired = true, Name = @"equip_id", DataFormat = DataFormat.TwosComplement)]
        public uint equip_id
        {
            get { return _equip_id; }
            set { _equip_id = value; }
        }

        /// <summary>
        /// An operation_type of 2 on equip_id 1000 encodes as 0x08 0xE8 0x07 0x10 0x02.
        /// </summary>
        private uint _operation_type;

        [ProtoMember(2, IsRequired = true, Name = @"operation_type", DataFormat = DataFormat.TwosComplement)]
        public uint operation_type
        {
            get { return _operation_type; }
            set { _operation_type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
