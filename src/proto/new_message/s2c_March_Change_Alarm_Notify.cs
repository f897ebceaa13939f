/*
 * Sends a march_id and a left_time, both required unsigned varints written on every serialize.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_March_Change_Alarm_Notify")]
    public class s2c_March_Change_Alarm_Notify : IExtensible
    {
        private uint _march_id;

        [ProtoMember(1, IsRequired = true, Name = @"march_id", DataFormat = DataFormat.TwosComplement)]
        public uint march_id
        {
            get { return _march_id; }
            set { _march_id = value; }
        }

        /// <summary>
        /// A uint here, so left_time cannot be negative; 0 still appears on the wire, as key byte
        /// 0x10 followed by 0x00.
        /// </summary>
        private uint _left_time;

        [ProtoMember(2, IsRequired = true, Name = @"left_time", DataFormat = DataFormat.TwosComplement)]
        public uint left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
