/*
 * Names a relic carried by a march with two required fields: relic_id as a uint and relic_level as
 * an int. Both are varints written even when zero.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// A relic carried by a march.
    /// </summary>
    [Serializable, ProtoContract(Name = @"MarchRelicInfo")]
    public class MarchRelicInfo : IExtensible
    {
        private uint _relic_id;
        [ProtoMember(1, IsRequired = true, Name = @"relic_id", DataFormat = DataFormat.TwosComplement)]
        public uint relic_id
        {
            get { return _relic_id; }
            set { _relic_id = value; }
        }

        /// <summary>
        /// relic_level is signed. A negative level takes ten varint bytes, because TwosComplement
        /// sign-extends it to 64 bits.
        /// </summary>
        private int _relic_level;
        [ProtoMember(2, IsRequired = true, Name = @"relic_level", DataFormat = DataFormat.TwosComplement)]
        public int relic_level
        {
            get { return _relic_level; }
            set { _relic_level = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
