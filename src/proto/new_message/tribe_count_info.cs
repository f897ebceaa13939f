/*
 * Protobuf-net contract for a pair of required signed integers, total and left. No check ties left
 * to total, and both are written even when 0.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"tribe_count_info")]
    public class tribe_count_info : IExtensible
    {
        private int _total;

        [ProtoMember(1, IsRequired = true, Name = @"total", DataFormat = DataFormat.TwosComplement)]
        public int total
        {
            get { return _total; }
            set { _total = value; }
        }

        private int _left;

        [ProtoMember(2, IsRequired = true, Name = @"left", DataFormat = DataFormat.TwosComplement)]
        public int left
        {
            get { return _left; }
            set { _left = value; }
        }

        /// <summary>
        /// Returns null, so the pair has no extension storage.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
