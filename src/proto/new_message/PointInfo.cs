/*
 * Wraps one map point for protobuf-net: a required int Ptype on tag 1, and eight optional nested
 * messages on tags 2 to 9, one per kind of map object from castle to zone. Optional members are
 * left off the wire when null and come back null when absent, so a reader checks Ptype and then
 * the matching member.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// One map point on the wire. Ptype is the PointType code (2 castle ... 10 zone) and tells which
    /// one of the other fields is set.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PointInfo")]
    public class PointInfo : IExtensible
    {
        /// <summary>
        /// Ptype is always written, even as 0, so a reader can branch on it before touching any
        /// payload.
        /// </summary>
        private int _Ptype;

        [ProtoMember(1, IsRequired = true, Name = @"Ptype", DataFormat = DataFormat.TwosComplement)]
        public int Ptype
        {
            get { return _Ptype; }
            set { _Ptype = value; }
        }

        /// <summary>
        /// Nothing in the class stops more than one payload from being set; each non-null member is
        /// serialized on its own tag.
        /// </summary>
        private CastleInfo _castle_info;

        [ProtoMember(2, IsRequired = false, Name = @"castle_info", DataFormat = DataFormat.Default)]
        public CastleInfo castle_info
        {
            get { return _castle_info; }
            set { _castle_info = value; }
        }

        private LeagueCastleInfo _league_castle;

        [ProtoMember(3, IsRequired = false, Name = @"league_castle", DataFormat = DataFormat.Default)]
        public LeagueCastleInfo league_castle
        {
            get { return _league_castle; }
            set { _league_castle = value; }
        }

        private TribecastleInfo _tribe_castle_info;

        [ProtoMember(4, IsRequired = false, Name = @"tribe_castle_info", DataFormat = DataFormat.Default)]
        public TribecastleInfo tribe_castle_info
        {
            get { return _tribe_castle_info; }
            set { _tribe_castle_info = value; }
        }

        private MonsterInfo _monster_info;

        [ProtoMember(5, IsRequired = false, Name = @"monster_info", DataFormat = DataFormat.Default)]
        public MonsterInfo monster_info
        {
            get { return _monster_info; }
            set { _monster_info = value; }
        }

        private ResourceInfo _resource_info;

        [ProtoMember(6, IsRequired = false, Name = @"resource_info", DataFormat = DataFormat.Default)]
        public ResourceInfo resource_info
        {
            get { return _resource_info; }
            set { _resource_info = value; }
        }

        /// <summary>
        /// This holds a MarchInfo, the same type that Mass_Info lists, so a march on the map and a
        /// march in a group attack share one shape.
        /// </summary>
        private MarchInfo _march_info;

        [ProtoMember(7, IsRequired = false, Name = @"march_info", DataFormat = DataFormat.Default)]
        public MarchInfo march_info
        {
            get { return _march_info; }
            set { _march_info = value; }
        }

        private RelicInfo _relic_info;

        [ProtoMember(8, IsRequired = false, Name = @"relic_info", DataFormat = DataFormat.Default)]
        public RelicInfo relic_info
        {
            get { return _relic_info; }
            set { _relic_info = value; }
        }

        /// <summary>
        /// zone_info on tag 9 is the last payload; all nine tags stay below 16, so each key fits in
        /// one byte.
        /// </summary>
        private ZoneInfo _zone_info;

        [ProtoMember(9, IsRequired = false, Name = @"zone_info", DataFormat = DataFormat.Default)]
        public ZoneInfo zone_info
        {
            get { return _zone_info; }
            set { _zone_info = value; }
        }

        /// <summary>
        /// Returning null means no extension store is kept for this message.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
