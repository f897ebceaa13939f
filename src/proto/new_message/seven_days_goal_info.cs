/*
 * Protobuf-net contract holding one repeated list of unsigned integers, written unpacked: each
 * element gets its own tag and varint under field 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"seven_days_goal_info")]
    public class seven_days_goal_info : IExtensible
    {
        private readonly List<uint> _finish = new List<uint>();

        [ProtoMember(1, Name = @"finish", DataFormat = DataFormat.TwosComplement)]
        public List<uint> finish
        {
            get { return _finish; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
