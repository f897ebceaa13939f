/*
 * Protobuf-net message describing a march: a target id and grid cell, a castle, a hero, a march
 * type, and two repeated lists of army and resource entries. The scalars are required and go out
 * even at zero. The two lists are get-only and created once, so callers fill them with Add, and
 * protobuf-net appends decoded items into the same instances.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_map_march_request")]
    public class c2s_map_march_request : IExtensible
    {
        private uint _target_id;

        [ProtoMember(1, IsRequired = true, Name = @"target_id", DataFormat = DataFormat.TwosComplement)]
        public uint target_id
        {
            get { return _target_id; }
            set { _target_id = value; }
        }

        /// <summary>
        /// Readonly and never null. An empty list writes nothing for tag 2, and decoding into a
        /// reused object appends to what the list already holds.
        /// </summary>
        private readonly List<ArmyInfo> _army_list = new List<ArmyInfo>();

        [ProtoMember(2, Name = @"army_list", DataFormat = DataFormat.Default)]
        public List<ArmyInfo> army_list
        {
            get { return _army_list; }
        }

        private readonly List<CollectRes> _rlist = new List<CollectRes>();

        [ProtoMember(3, Name = @"rlist", DataFormat = DataFormat.Default)]
        public List<CollectRes> rlist
        {
            get { return _rlist; }
        }

        private MarchType _march_type;

        [ProtoMember(4, IsRequired = true, Name = @"march_type", DataFormat = DataFormat.TwosComplement)]
        public MarchType march_type
        {
            get { return _march_type; }
            set { _march_type = value; }
        }

        private uint _castle_id;

        [ProtoMember(5, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint castle_id
        {
            get { return _castle_id; }
            set { _castle_id = value; }
        }

        /// <summary>
        /// Signed grid coordinates use plain varints, so a negative value such as -1 costs ten
        /// bytes on the wire while 5 costs one.
        /// </summary>
        private int _target_grid_x;

        [ProtoMember(6, IsRequired = true, Name = @"target_grid_x", DataFormat = DataFormat.TwosComplement)]
        public int target_grid_x
        {
            get { return _target_grid_x; }
            set { _target_grid_x = value; }
        }

        private int _target_grid_y;

        [ProtoMember(7, IsRequired = true, Name = @"target_grid_y", DataFormat = DataFormat.TwosComplement)]
        public int target_grid_y
        {
            get { return _target_grid_y; }
            set { _target_grid_y = value; }
        }

        private uint _hero_id;

        [ProtoMember(8, IsRequired = true, Name = @"hero_id", DataFormat = DataFormat.TwosComplement)]
        public uint hero_id
        {
            get { return _hero_id; }
            set { _hero_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
