/*
 * Protobuf-net reply carrying a result code, a signed my_order, an order_type and four getter-only
 * lists: one of OrderPlayerData, two of OrderCityOrHeroData and one of OrderLeagueData. The
 * scalars are required. Each list is created with the object, so none is ever null, and a list
 * with no entries writes nothing.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_order_list_response")]
    public class s2c_order_list_response : IExtensible
    {
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// Signed varint at tag 2; a negative value takes ten bytes.
        /// </summary>
        private int _my_order;

        [ProtoMember(2, IsRequired = true, Name = @"my_order", DataFormat = DataFormat.TwosComplement)]
        public int my_order
        {
            get { return _my_order; }
            set { _my_order = value; }
        }

        /// <summary>
        /// order_type is written with TwosComplement, so its numeric value goes out as a varint
        /// under tag 3 and is read back the same way.
        /// </summary>
        private OrederType _order_type;

        [ProtoMember(3, IsRequired = true, Name = @"order_type", DataFormat = DataFormat.TwosComplement)]
        public OrederType order_type
        {
            get { return _order_type; }
            set { _order_type = value; }
        }

        private readonly List<OrderPlayerData> _player_order_list = new List<OrderPlayerData>();

        [ProtoMember(4, Name = @"player_order_list", DataFormat = DataFormat.Default)]
        public List<OrderPlayerData> player_order_list
        {
            get { return _player_order_list; }
        }

        /// <summary>
        /// city_hero_order_list and order_list share the element type but use tags 5 and 7, so
        /// entries never mix between them on the wire.
        /// </summary>
        private readonly List<OrderCityOrHeroData> _city_hero_order_list = new List<OrderCityOrHeroData>();

        [ProtoMember(5, Name = @"city_hero_order_list", DataFormat = DataFormat.Default)]
        public List<OrderCityOrHeroData> city_hero_order_list
        {
            get { return _city_hero_order_list; }
        }

        private readonly List<OrderLeagueData> _league_orede_list = new List<OrderLeagueData>();

        [ProtoMember(6, Name = @"league_orede_list", DataFormat = DataFormat.Default)]
        public List<OrderLeagueData> league_orede_list
        {
            get { return _league_orede_list; }
        }

        private readonly List<OrderCityOrHeroData> _order_list = new List<OrderCityOrHeroData>();

        [ProtoMember(7, Name = @"order_list", DataFormat = DataFormat.Default)]
        public List<OrderCityOrHeroData> order_list
        {
            get { return _order_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
