/*
 * Reply to a trigger save, carrying one unsigned error_id as field 1.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_save_trigger_response")]
    public class s2c_save_trigger_response : IExtensible
    {
        private uint _error_id;

        /// <summary>
        /// Unsigned here, unlike the signed error_id in the guide and story save replies.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"error_id", DataFormat = DataFormat.TwosComplement)]
        public uint error_id
        {
            get { return _error_id; }
            set { _error_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
