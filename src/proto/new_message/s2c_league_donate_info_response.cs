/*
 * Server answer describing an alliance donation: a status code, a march's duration, type and
 * target (kingdom and grid x/y), resource limits, a price-refresh time and an optional price
 * block. Fields 1 to 9 are required scalars, and each is written as a plain varint even when zero.
 * Field 10 is an optional nested message that stays null when absent.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_league_donate_info_response")]
    public class s2c_league_donate_info_response : IExtensible
    {
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        private int _march_time;

        /// <summary>
        /// TwosComplement writes the int as a plain varint: 300 becomes tag 0x10 followed by bytes
        /// 0xAC 0x02. Any negative value takes ten bytes because it is sign-extended to 64 bits.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"march_time", DataFormat = DataFormat.TwosComplement)]
        public int march_time
        {
            get { return _march_time; }
            set { _march_time = value; }
        }

        private uint _target_kingdom;

        [ProtoMember(3, IsRequired = true, Name = @"target_kingdom", DataFormat = DataFormat.TwosComplement)]
        public uint target_kingdom
        {
            get { return _target_kingdom; }
            set { _target_kingdom = value; }
        }

        private int _target_grid_x;

        /// <summary>
        /// The grid coordinates are signed ints sent as two's complement varints, not zigzag, so a
        /// negative coordinate costs ten bytes.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"target_grid_x", DataFormat = DataFormat.TwosComplement)]
        public int target_grid_x
        {
            get { return _target_grid_x; }
            set { _target_grid_x = value; }
        }

        private int _target_grid_y;

        [ProtoMember(5, IsRequired = true, Name = @"target_grid_y", DataFormat = DataFormat.TwosComplement)]
        public int target_grid_y
        {
            get { return _target_grid_y; }
            set { _target_grid_y = value; }
        }

        private int _march_type;

        [ProtoMember(6, IsRequired = true, Name = @"march_type", DataFormat = DataFormat.TwosComplement)]
        public int march_type
        {
            get { return _march_type; }
            set { _march_type = value; }
        }

        private int _res_Tax;

        [ProtoMember(7, IsRequired = true, Name = @"res_Tax", DataFormat = DataFormat.TwosComplement)]
        public int res_Tax
        {
            get { return _res_Tax; }
            set { _res_Tax = value; }
        }

        /// <summary>
        /// res_max is 64-bit, so values above int.MaxValue (2147483647) survive the round trip. It
        /// uses the same varint encoding as the other fields.
        /// </summary>
        private long _res_max;

        [ProtoMember(8, IsRequired = true, Name = @"res_max", DataFormat = DataFormat.TwosComplement)]
        public long res_max
        {
            get { return _res_max; }
            set { _res_max = value; }
        }

        private int _price_update_ltime;

        [ProtoMember(9, IsRequired = true, Name = @"price_update_ltime", DataFormat = DataFormat.TwosComplement)]
        public int price_update_ltime
        {
            get { return _price_update_ltime; }
            set { _price_update_ltime = value; }
        }

        /// <summary>
        /// Optional nested message: it is left null when field 10 is missing and is not written
        /// while null, so readers should check it.
        /// </summary>
        private league_donate_price_info _price;

        [ProtoMember(10, IsRequired = false, Name = @"price", DataFormat = DataFormat.Default)]
        public league_donate_price_info price
        {
            get { return _price; }
            set { _price = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
