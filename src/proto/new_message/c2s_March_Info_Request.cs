/*
 * Sends a castle id and an unsigned type code as two required protobuf-net varint fields, each
 * written even when it is 0.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_March_Info_Request")]
    public class c2s_March_Info_Request : IExtensible
    {
        private uint _castle_id;

        [ProtoMember(1, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint castle_id
        {
            get { return _castle_id; }
            set { _castle_id = value; }
        }

        /// <summary>
        /// type is a uint here, unlike the signed type fields in the other requests, so it cannot
        /// carry a negative code.
        /// </summary>
        private uint _type;

        [ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
