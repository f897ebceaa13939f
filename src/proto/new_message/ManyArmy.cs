/*
 * Wraps a repeated list of ArmyInfo as protobuf-net field 1, so all the troops of a group attack
 * travel in one message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The troops sent with a group attack.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ManyArmy")]
    public class ManyArmy : IExtensible
    {
        /// <summary>
        /// The list is created once and has no setter, so it is never null. protobuf-net appends
        /// into it on read, and an empty list writes nothing.
        /// </summary>
        private readonly List<ArmyInfo> _army_list = new List<ArmyInfo>();
        [ProtoMember(1, Name = @"army_list", DataFormat = DataFormat.Default)]
        public List<ArmyInfo> army_list
        {
            get { return _army_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
