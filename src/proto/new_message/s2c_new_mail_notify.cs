/*
 * Protobuf-net notify holding one required unsigned type value at tag 1.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_new_mail_notify")]
    public class s2c_new_mail_notify : IExtensible
    {
        /// <summary>
        /// The contract names no values for type. It travels as a raw unsigned varint and is
        /// written even when it is zero.
        /// </summary>
        private uint _type;

        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
