/*
 * Pairs an unsigned type with an unsigned level as a protobuf-net message; both fields are
 * required, so zero values are still sent.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"league_build_info")]
    public class league_build_info : IExtensible
    {
        private uint _type;

        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }

        private uint _level;

        [ProtoMember(2, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public uint level
        {
            get { return _level; }
            set { _level = value; }
        }

        /// <summary>
        /// Returning null means no extension data is ever stored for this message.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
