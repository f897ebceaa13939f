/*
 * Carries one required castle id for protobuf-net. A castle_id of 5 is sent as the bytes 0x08
 * 0x05, and 0 is still written, as 0x08 0x00.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for the magic record of a castle.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_Get_Magic_Record_Request")]
    public class c2s_Get_Magic_Record_Request : IExtensible
    {
        private uint _castle_id;

        [ProtoMember(1, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint castle_id
        {
            get { return _castle_id; }
            set { _castle_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
