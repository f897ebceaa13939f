using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// A relic slot of a city (relic_pos from 1) and the relic instance in it (this_id 0 for none).
    /// </summary>
    [Serializable, ProtoContract(Name = @"RelicPosInfo")]
    public class RelicPosInfo : IExtensible
    {
        private int _relic_pos;
        [ProtoMember(1, IsRequired = true, Name = @"relic_pos", DataFormat = DataFormat.TwosComplement)]
        public int relic_pos
        {
            get { return _relic_pos; }
            set { _relic_pos = value; }
        }

        private uint _this_id;
        [ProtoMember(2, IsRequired = true, Name = @"this_id", DataFormat = DataFormat.TwosComplement)]
        public uint this_id
        {
            get { return _this_id; }
            set { _this_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
