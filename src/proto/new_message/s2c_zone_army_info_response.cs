/*
 * Reply to a zone army info request: an error code, the zone id, two ArmyInfo lists (army_list and
 * defend_army) each with a long limit, and a recover time. The fields are declared together at the
 * top, and their numbers come only from the ProtoMember attributes. Fields 3 and 5 are repeated,
 * and the rest are required.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_zone_army_info_response")]
    public class s2c_zone_army_info_response : IExtensible
	{
        private int _error_code;
        private uint _zone_id;
        /// <summary>
        /// The limits are long, so values past int range such as 3,000,000,000 fit; as plain
        /// varints, that value takes five bytes.
        /// </summary>
        private long _army_limit;
        /// <summary>
        /// Both lists are readonly and created up front, so they are never null. Reading appends
        /// each incoming item through the getter, and an empty list writes nothing.
        /// </summary>
        private readonly List<ArmyInfo> _army_list = new List<ArmyInfo>();
        private readonly List<ArmyInfo> _defend_army = new List<ArmyInfo>();
        private long _defend_limit;
        /// <summary>
        /// recover_time is a required signed int, so it is written even at zero.
        /// </summary>
        private int _recover_time;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public int error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"zone_id", DataFormat = DataFormat.TwosComplement)]
        public uint zone_id
        {
            get { return _zone_id; }
            set { _zone_id = value; }
        }

        [ProtoMember(3, Name = @"army_list", DataFormat = DataFormat.Default)]
        public List<ArmyInfo> army_list
        {
            get { return _army_list; }
        }

        [ProtoMember(4, IsRequired = true, Name = @"army_limit", DataFormat = DataFormat.TwosComplement)]
        public long army_limit
        {
            get { return _army_limit; }
            set { _army_limit = value; }
        }

        [ProtoMember(5, Name = @"defend_army", DataFormat = DataFormat.Default)]
        public System.Collections.Generic.List<ArmyInfo> defend_army
        {
            get { return _defend_army; }
        }

        [ProtoMember(6, IsRequired = true, Name = @"defend_limit", DataFormat = DataFormat.TwosComplement)]
        public long defend_limit
        {
            get { return _defend_limit; }
            set { _defend_limit = value; }
        }

        [ProtoMember(7, IsRequired = true, Name = @"recover_time", DataFormat = DataFormat.TwosComplement)]
        public int recover_time
        {
            get { return _recover_time; }
            set { _recover_time = value; }
        }

		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return null; }
	}
}
