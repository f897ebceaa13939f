/*
 * Records one alliance battle as a protobuf-net message of ten required fields: a WarRecordType
 * value, two name and tag string pairs at fields 2 to 5, and five signed ints for result, time,
 * kingdom and map position. Every field is written even at its default, and the four strings start
 * empty instead of null.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"league_war_record_info")]
    public class league_war_record_info : IExtensible
    {
        /// <summary>
        /// The WarRecordType enum goes on the wire as its integer value in a plain varint, so both
        /// sides must agree on the numbering of its members.
        /// </summary>
        private WarRecordType _war_type;

        [ProtoMember(1, IsRequired = true, Name = @"war_type", DataFormat = DataFormat.TwosComplement)]
        public WarRecordType war_type
        {
            get { return _war_type; }
            set { _war_type = value; }
        }

        private string _attacker = "";

        [ProtoMember(2, IsRequired = true, Name = @"attacker", DataFormat = DataFormat.Default)]
        public string attacker
        {
            get { return _attacker; }
            set { _attacker = value; }
        }

        private string _attack_tag = "";

        [ProtoMember(3, IsRequired = true, Name = @"attack_tag", DataFormat = DataFormat.Default)]
        public string attack_tag
        {
            get { return _attack_tag; }
            set { _attack_tag = value; }
        }

        private string _defender = "";

        [ProtoMember(4, IsRequired = true, Name = @"defender", DataFormat = DataFormat.Default)]
        public string defender
        {
            get { return _defender; }
            set { _defender = value; }
        }

        private string _defend_tag = "";

        [ProtoMember(5, IsRequired = true, Name = @"defend_tag", DataFormat = DataFormat.Default)]
        public string defend_tag
        {
            get { return _defend_tag; }
            set { _defend_tag = value; }
        }

        private int _war_result;

        [ProtoMember(6, IsRequired = true, Name = @"war_result", DataFormat = DataFormat.TwosComplement)]
        public int war_result
        {
            get { return _war_result; }
            set { _war_result = value; }
        }

        private int _war_time;

        [ProtoMember(7, IsRequired = true, Name = @"war_time", DataFormat = DataFormat.TwosComplement)]
        public int war_time
        {
            get { return _war_time; }
            set { _war_time = value; }
        }

        /// <summary>
        /// The schema name given in ProtoMember is kindom_id; the binary format uses only field
        /// number 8, so the name matters only to tools that read the schema by name.
        /// </summary>
        private int _kindom_id;

        [ProtoMember(8, IsRequired = true, Name = @"kindom_id", DataFormat = DataFormat.TwosComplement)]
        public int kindom_id
        {
            get { return _kindom_id; }
            set { _kindom_id = value; }
        }

        /// <summary>
        /// fight_x and fight_y are signed, so negative coordinates round-trip, each costing ten
        /// bytes as a plain varint.
        /// </summary>
        private int _fight_x;

        [ProtoMember(9, IsRequired = true, Name = @"fight_x", DataFormat = DataFormat.TwosComplement)]
        public int fight_x
        {
            get { return _fight_x; }
            set { _fight_x = value; }
        }

        private int _fight_y;

        [ProtoMember(10, IsRequired = true, Name = @"fight_y", DataFormat = DataFormat.TwosComplement)]
        public int fight_y
        {
            get { return _fight_y; }
            set { _fight_y = value; }
        }

        /// <summary>
        /// Null extension object: extra fields from the wire are not retained.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
