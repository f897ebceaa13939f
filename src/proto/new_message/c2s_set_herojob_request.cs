/*
 * Assigns a job position to a hero using two required unsigned varints, heroid under tag 1 and
 * jobpos under tag 2, which protobuf-net writes even when they are zero.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_set_herojob_request")]
    public class c2s_set_herojob_request : IExtensible
    {
        private uint _heroid;

        [ProtoMember(1, IsRequired = true, Name = @"heroid", DataFormat = DataFormat.TwosComplement)]
        public uint heroid
        {
            get { return _heroid; }
            set { _heroid = value; }
        }

        /// <summary>
        /// The key byte for a tag-2 varint is 0x10, so jobpos 5 goes out as 0x10 0x05.
        /// </summary>
        private uint _jobpos;

        [ProtoMember(2, IsRequired = true, Name = @"jobpos", DataFormat = DataFormat.TwosComplement)]
        public uint jobpos
        {
            get { return _jobpos; }
            set { _jobpos = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
