/*
 * Protobuf-net contract for a server-to-client notification holding one text and three integers.
 * Every field is required, so each one is written on serialization even when it is empty or zero.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_system_announcement_ntf")]
    public class s2c_system_announcement_ntf : IExtensible
    {
        private string _content = "";

        [ProtoMember(1, IsRequired = true, Name = @"content", DataFormat = DataFormat.Default)]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }

        private int _speed;

        /// <summary>
        /// Written as a plain varint: 3 takes one byte, while a negative value costs ten bytes on
        /// the wire.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"speed", DataFormat = DataFormat.TwosComplement)]
        public int speed
        {
            get { return _speed; }
            set { _speed = value; }
        }

        private int _times;

        [ProtoMember(3, IsRequired = true, Name = @"times", DataFormat = DataFormat.TwosComplement)]
        public int times
        {
            get { return _times; }
            set { _times = value; }
        }

        private int _interval;

        [ProtoMember(4, IsRequired = true, Name = @"interval", DataFormat = DataFormat.TwosComplement)]
        public int interval
        {
            get { return _interval; }
            set { _interval = value; }
        }

        /// <summary>
        /// Returns null, so the message keeps no extension data for field numbers it doesn't
        /// declare.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
