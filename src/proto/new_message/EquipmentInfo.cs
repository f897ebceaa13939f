/*
 * Describes one equipment instance for protobuf-net: four required unsigned scalars, followed by
 * three repeated lists of nested properties and attribute groups. The lists are created with the
 * object and exposed through getters only, so callers fill them with Add, and deserialization
 * appends into the same list objects.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// One equipment instance: ins_id is the instance, item_id the item_equipment row.
    /// </summary>
    [Serializable, ProtoContract(Name = @"EquipmentInfo")]
    public class EquipmentInfo : IExtensible
    {
        private uint _ins_id;
        [ProtoMember(1, IsRequired = true, Name = @"ins_id", DataFormat = DataFormat.TwosComplement)]
        public uint ins_id
        {
            get { return _ins_id; }
            set { _ins_id = value; }
        }

        private uint _item_id;
        [ProtoMember(2, IsRequired = true, Name = @"item_id", DataFormat = DataFormat.TwosComplement)]
        public uint item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }

        private uint _quality;
        [ProtoMember(3, IsRequired = true, Name = @"quality", DataFormat = DataFormat.TwosComplement)]
        public uint quality
        {
            get { return _quality; }
            set { _quality = value; }
        }

        /// <summary>
        /// This pos is separate from EquipData.pos. Both exist, and nothing here keeps them equal.
        /// </summary>
        private uint _pos;
        [ProtoMember(4, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
        public uint pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        /// <summary>
        /// Repeated fields are read-only references, so the list is never null. Because there is no
        /// setter, deserializing a message adds its items to whatever the list already holds, so
        /// clear an instance before reusing it.
        /// </summary>
        private readonly List<EquipProperty> _main_property = new List<EquipProperty>();
        [ProtoMember(5, Name = @"main_property", DataFormat = DataFormat.Default)]
        public List<EquipProperty> main_property
        {
            get { return _main_property; }
        }

        private readonly List<EquipProperty> _sub_property = new List<EquipProperty>();
        [ProtoMember(6, Name = @"sub_property", DataFormat = DataFormat.Default)]
        public List<EquipProperty> sub_property
        {
            get { return _sub_property; }
        }

        private readonly List<EquipGroupInfo> _group_data = new List<EquipGroupInfo>();
        [ProtoMember(7, Name = @"group_data", DataFormat = DataFormat.Default)]
        public List<EquipGroupInfo> group_data
        {
            get { return _group_data; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
