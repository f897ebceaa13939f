/*
 * Contains one required unsigned error_code at tag 1. A default instance still writes it, giving
 * the two bytes 0x08 0x00.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Result of sending the aid troops home.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_aid_army_all_repatriate_response")]
    public class s2c_aid_army_all_repatriate_response : IExtensible
    {
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
