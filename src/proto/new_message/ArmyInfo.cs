/*
 * Carries one troop entry for protobuf-net: AID at field 1 and ACount at field 2. Both are
 * varint-encoded and marked required, so they are written even when zero, and a negative ACount
 * costs ten bytes on the wire.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"ArmyInfo")]
    public class ArmyInfo : IExtensible
    {
        private uint _AID;

        [ProtoMember(1, IsRequired = true, Name = @"AID", DataFormat = DataFormat.TwosComplement)]
        public uint AID
        {
            get { return _AID; }
            set { _AID = value; }
        }

        private int _ACount;

        [ProtoMember(2, IsRequired = true, Name = @"ACount", DataFormat = DataFormat.TwosComplement)]
        public int ACount
        {
            get { return _ACount; }
            set { _ACount = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
