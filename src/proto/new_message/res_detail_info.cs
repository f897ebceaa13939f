/*
 * Carries an optional nested baesInfo and two required scalars, speed and left_time. protobuf-net
 * writes both scalars on every serialize, even when they are zero, and leaves out a null baesInfo.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"res_detail_info")]
    public class res_detail_info : IExtensible
    {
        private ResourceInfo _baesInfo;

        [ProtoMember(1, IsRequired = false, Name = @"baesInfo", DataFormat = DataFormat.Default)]
        public ResourceInfo baesInfo
        {
            get { return _baesInfo; }
            set { _baesInfo = value; }
        }

        private float _speed;

        /// <summary>
        /// FixedSize keeps speed at four bytes on the wire, the only encoding a protobuf float has.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"speed", DataFormat = DataFormat.FixedSize)]
        public float speed
        {
            get { return _speed; }
            set { _speed = value; }
        }

        private int _left_time;

        /// <summary>
        /// TwosComplement is a plain varint, so a negative left_time such as -1 costs ten bytes,
        /// while 300 takes two.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"left_time", DataFormat = DataFormat.TwosComplement)]
        public int left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
