/*
 * Protobuf-net notify with a single required signed march_type at tag 1, written even when it is
 * zero.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_march_arrive_ntf")]
    public class s2c_march_arrive_ntf : IExtensible
    {
        /// <summary>
        /// A value from 0 to 127 takes one byte; a negative one takes ten.
        /// </summary>
        private int _march_type;

        [ProtoMember(1, IsRequired = true, Name = @"march_type", DataFormat = DataFormat.TwosComplement)]
        public int march_type
        {
            get { return _march_type; }
            set { _march_type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
