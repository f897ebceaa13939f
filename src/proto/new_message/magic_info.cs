/*
 * Protocol buffer message for a castle's magic points: current and maximum amounts, a recovery
 * value and a last-update value. protobuf-net serializes them under tags 1 to 4.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Magic points of a castle.
    /// </summary>
    [Serializable, ProtoContract(Name = @"magic_info")]
    public class magic_info : IExtensible
    {
        private long _magic_cur;

        /// <summary>
        /// All four members are marked IsRequired, so protobuf-net writes them even when they hold
        /// zero. TwosComplement stores them as plain varints, where a negative value takes ten
        /// bytes on the wire.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"magic_cur", DataFormat = DataFormat.TwosComplement)]
        public long magic_cur
        {
            get { return _magic_cur; }
            set { _magic_cur = value; }
        }

        private long _magic_max;

        [ProtoMember(2, IsRequired = true, Name = @"magic_max", DataFormat = DataFormat.TwosComplement)]
        public long magic_max
        {
            get { return _magic_max; }
            set { _magic_max = value; }
        }

        private int _magic_recover;

        [ProtoMember(3, IsRequired = true, Name = @"magic_recover", DataFormat = DataFormat.TwosComplement)]
        public int magic_recover
        {
            get { return _magic_recover; }
            set { _magic_recover = value; }
        }

        private long _last_update;

        [ProtoMember(4, IsRequired = true, Name = @"last_update", DataFormat = DataFormat.TwosComplement)]
        public long last_update
        {
            get { return _last_update; }
            set { _last_update = value; }
        }

        /// <summary>
        /// Returning null means no extension object exists, so fields that arrive with unknown tags
        /// have nowhere to be kept.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
