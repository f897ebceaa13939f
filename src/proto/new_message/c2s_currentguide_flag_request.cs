/*
 * Sends one unsigned progress flag under tag 1 as a required protobuf-net field, so a flag of 0 is
 * still written, as the bytes 0x08 0x00.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Tells the server how far the guide has got.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_currentguide_flag_request")]
    public class c2s_currentguide_flag_request : IExtensible
    {
        private uint _flag;

        [ProtoMember(1, IsRequired = true, Name = @"flag", DataFormat = DataFormat.TwosComplement)]
        public uint flag
        {
            get { return _flag; }
            set { _flag = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
