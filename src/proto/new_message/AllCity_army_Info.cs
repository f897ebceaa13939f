/*
 * Protobuf message holding one city's id and two lists of army_num_info entries, one for troops
 * and one for traps, written under field numbers 1, 2 and 3.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The troops and traps of one city.
    /// </summary>
    [Serializable, ProtoContract(Name = @"AllCity_army_Info")]
    public class AllCity_army_Info : IExtensible
    {
        private int _city_id;
        [ProtoMember(1, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public int city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        /// <summary>
        /// Both lists are created with the object and have getters only; protobuf-net fills a
        /// get-only repeated field by adding to the existing list, so callers add to or clear a
        /// list rather than replace it.
        /// </summary>
        private readonly List<army_num_info> _army_InfoGroup = new List<army_num_info>();
        [ProtoMember(2, Name = @"army_InfoGroup", DataFormat = DataFormat.Default)]
        public List<army_num_info> army_InfoGroup
        {
            get { return _army_InfoGroup; }
        }

        private readonly List<army_num_info> _trap_InfoGroup = new List<army_num_info>();
        [ProtoMember(3, Name = @"trap_InfoGroup", DataFormat = DataFormat.Default)]
        public List<army_num_info> trap_InfoGroup
        {
            get { return _trap_InfoGroup; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
