/*
 * Describes one rule system as a protobuf-net message of three required varint fields, which the
 * library reads and writes through the plain properties.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// A held rule system: its slot, id and level.
    /// </summary>
    [Serializable, ProtoContract(Name = @"RuleSystem")]
    public class RuleSystem : IExtensible
    {
        private uint _sys_pos;
        [ProtoMember(1, IsRequired = true, Name = @"sys_pos", DataFormat = DataFormat.TwosComplement)]
        public uint sys_pos
        {
            get { return _sys_pos; }
            set { _sys_pos = value; }
        }

        private uint _sys_id;
        [ProtoMember(2, IsRequired = true, Name = @"sys_id", DataFormat = DataFormat.TwosComplement)]
        public uint sys_id
        {
            get { return _sys_id; }
            set { _sys_id = value; }
        }

        private int _sys_level;
        /// <summary>
        /// sys_level is signed but sent as a plain two's-complement varint, so a negative level
        /// takes ten bytes on the wire instead of one.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"sys_level", DataFormat = DataFormat.TwosComplement)]
        public int sys_level
        {
            get { return _sys_level; }
            set { _sys_level = value; }
        }

        /// <summary>
        /// There is no extension object, so unknown tags from the peer are skipped on read and lost
        /// on re-send.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
