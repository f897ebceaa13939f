/*
 * Describes one group attack as a protobuf-net message. Tags 1 to 8 are required numbers for
 * identity, state, timers, and troop and march counts. Tags 9 and 10 are optional nested messages
 * for the launching castle and the target point. The required numbers are written even when zero,
 * while castle and target are left off the wire when null and read back as null when absent.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// A group attack (mass): its state and timers, the troops allowed and gathered, the launching
    /// castle and the target point.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Mass_Base_Info")]
    public class Mass_Base_Info : IExtensible
    {
        private uint _mass_id;
        [ProtoMember(1, IsRequired = true, Name = @"mass_id", DataFormat = DataFormat.TwosComplement)]
        public uint mass_id
        {
            get { return _mass_id; }
            set { _mass_id = value; }
        }

        private uint _mass_state;
        [ProtoMember(2, IsRequired = true, Name = @"mass_state", DataFormat = DataFormat.TwosComplement)]
        public uint mass_state
        {
            get { return _mass_state; }
            set { _mass_state = value; }
        }

        /// <summary>
        /// total_time and left_time are signed ints. The class does not tie left_time to
        /// total_time, so a reader gets exactly what the sender set.
        /// </summary>
        private int _total_time;
        [ProtoMember(3, IsRequired = true, Name = @"total_time", DataFormat = DataFormat.TwosComplement)]
        public int total_time
        {
            get { return _total_time; }
            set { _total_time = value; }
        }

        private int _left_time;
        [ProtoMember(4, IsRequired = true, Name = @"left_time", DataFormat = DataFormat.TwosComplement)]
        public int left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }

        /// <summary>
        /// allow_army and cur_army are independent uints; nothing here keeps cur_army at or below
        /// allow_army.
        /// </summary>
        private uint _allow_army;
        [ProtoMember(5, IsRequired = true, Name = @"allow_army", DataFormat = DataFormat.TwosComplement)]
        public uint allow_army
        {
            get { return _allow_army; }
            set { _allow_army = value; }
        }

        private uint _cur_army;
        [ProtoMember(6, IsRequired = true, Name = @"cur_army", DataFormat = DataFormat.TwosComplement)]
        public uint cur_army
        {
            get { return _cur_army; }
            set { _cur_army = value; }
        }

        /// <summary>
        /// total_march and cur_march are likewise separate counts with no check between them.
        /// </summary>
        private uint _total_march;
        [ProtoMember(7, IsRequired = true, Name = @"total_march", DataFormat = DataFormat.TwosComplement)]
        public uint total_march
        {
            get { return _total_march; }
            set { _total_march = value; }
        }

        private uint _cur_march;
        [ProtoMember(8, IsRequired = true, Name = @"cur_march", DataFormat = DataFormat.TwosComplement)]
        public uint cur_march
        {
            get { return _cur_march; }
            set { _cur_march = value; }
        }

        /// <summary>
        /// castle is optional, so code that reads a received Mass_Base_Info must allow for null
        /// here and in target.
        /// </summary>
        private CastleInfo _castle;
        [ProtoMember(9, IsRequired = false, Name = @"castle", DataFormat = DataFormat.Default)]
        public CastleInfo castle
        {
            get { return _castle; }
            set { _castle = value; }
        }

        /// <summary>
        /// Field 10 still fits a one-byte key: (10 &lt;&lt; 3) | 2 gives 0x52, the length-delimited
        /// key for target.
        /// </summary>
        private PointInfo _target;
        [ProtoMember(10, IsRequired = false, Name = @"target", DataFormat = DataFormat.Default)]
        public PointInfo target
        {
            get { return _target; }
            set { _target = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
