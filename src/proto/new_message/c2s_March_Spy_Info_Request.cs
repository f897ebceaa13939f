/*
 * Identifies one march within a castle by two required uint fields for protobuf-net, sent under
 * keys 0x08 and 0x10 with their varint values.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_March_Spy_Info_Request")]
    public class c2s_March_Spy_Info_Request : IExtensible
    {
        private uint _castle_id;

        [ProtoMember(1, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint castle_id
        {
            get { return _castle_id; }
            set { _castle_id = value; }
        }

        private uint _march_id;

        [ProtoMember(2, IsRequired = true, Name = @"march_id", DataFormat = DataFormat.TwosComplement)]
        public uint march_id
        {
            get { return _march_id; }
            set { _march_id = value; }
        }

        /// <summary>
        /// This returns no extension object, so any extra tags in an incoming message of this type
        /// are ignored on read.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
