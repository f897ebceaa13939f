/*
 * Carries a march's speed and time as two required protobuf-net fields.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"MarchSpeedInfo")]
    public class MarchSpeedInfo : IExtensible
    {
        private float _march_speed;

        /// <summary>
        /// FixedSize makes march_speed a 32-bit float on wire type 5. The tag byte 0x0D for field 1
        /// is followed by four bytes, so 1.5f takes five bytes whatever its value.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"march_speed", DataFormat = DataFormat.FixedSize)]
        public float march_speed
        {
            get { return _march_speed; }
            set { _march_speed = value; }
        }

        private int _march_time;

        [ProtoMember(2, IsRequired = true, Name = @"march_time", DataFormat = DataFormat.TwosComplement)]
        public int march_time
        {
            get { return _march_time; }
            set { _march_time = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
