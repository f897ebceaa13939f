/*
 * Carries one help entry as ten required protobuf-net fields: two 64-bit unsigned ids, a 32-bit
 * unsigned city id, six signed ints and a member name string. Every field is written even when
 * zero or empty, and the member name starts as an empty string rather than null.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// One timer of an alliance member that the player can help: the queue it belongs to and
    /// how often it has been helped.
    /// </summary>
    [Serializable, ProtoContract(Name = @"league_help_info")]
    public class league_help_info : IExtensible
    {
        /// <summary>
        /// help_id is a 64-bit unsigned value sent as a plain varint, which can carry the full
        /// 64-bit range.
        /// </summary>
        private ulong _help_id;
        [ProtoMember(1, IsRequired = true, Name = @"help_id", DataFormat = DataFormat.TwosComplement)]
        public ulong help_id
        {
            get { return _help_id; }
            set { _help_id = value; }
        }

        private uint _city_id;
        [ProtoMember(2, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        private int _rank;
        [ProtoMember(3, IsRequired = true, Name = @"rank", DataFormat = DataFormat.TwosComplement)]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }

        private int _land_id;
        [ProtoMember(4, IsRequired = true, Name = @"land_id", DataFormat = DataFormat.TwosComplement)]
        public int land_id
        {
            get { return _land_id; }
            set { _land_id = value; }
        }

        private int _config_id;
        [ProtoMember(5, IsRequired = true, Name = @"config_id", DataFormat = DataFormat.TwosComplement)]
        public int config_id
        {
            get { return _config_id; }
            set { _config_id = value; }
        }

        /// <summary>
        /// operate_type is a plain int rather than an enum type, so any integer read from the wire
        /// is kept as is, without mapping to named values.
        /// </summary>
        private int _operate_type;
        [ProtoMember(6, IsRequired = true, Name = @"operate_type", DataFormat = DataFormat.TwosComplement)]
        public int operate_type
        {
            get { return _operate_type; }
            set { _operate_type = value; }
        }

        private ulong _member_id;
        [ProtoMember(7, IsRequired = true, Name = @"member_id", DataFormat = DataFormat.TwosComplement)]
        public ulong member_id
        {
            get { return _member_id; }
            set { _member_id = value; }
        }

        private string _member_name = "";
        [ProtoMember(8, IsRequired = true, Name = @"member_name", DataFormat = DataFormat.Default)]
        public string member_name
        {
            get { return _member_name; }
            set { _member_name = value; }
        }

        /// <summary>
        /// help_cur and help_max are separate values sent as they stand; a remaining-help figure,
        /// such as 5 − 3 = 2 for help_cur 3 and help_max 5, is not stored here and has to be
        /// computed from the two.
        /// </summary>
        private int _help_cur;
        [ProtoMember(9, IsRequired = true, Name = @"help_cur", DataFormat = DataFormat.TwosComplement)]
        public int help_cur
        {
            get { return _help_cur; }
            set { _help_cur = value; }
        }

        private int _help_max;
        [ProtoMember(10, IsRequired = true, Name = @"help_max", DataFormat = DataFormat.TwosComplement)]
        public int help_max
        {
            get { return _help_max; }
            set { _help_max = value; }
        }

        /// <summary>
        /// No extension store is returned, so unread field numbers are dropped.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
