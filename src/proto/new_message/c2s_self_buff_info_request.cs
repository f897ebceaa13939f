/*
 * Two-field protobuf message pairing a castle id with a buff type; both are marked required, so
 * protobuf-net writes them even when they are zero.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_self_buff_info_request")]
    public class c2s_self_buff_info_request : IExtensible
    {
        private uint _castle_id;

        [ProtoMember(1, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint castle_id
        {
            get { return _castle_id; }
            set { _castle_id = value; }
        }

        private int _buff_type;

        /// <summary>
        /// Plain varint, not zigzag, so a negative buff_type such as -1 takes ten bytes.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"buff_type", DataFormat = DataFormat.TwosComplement)]
        public int buff_type
        {
            get { return _buff_type; }
            set { _buff_type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
