/*
 * Protobuf-net contract for a detail record that nests three tribe_count_info pairs (fight, sell
 * and res) beside scalar ids, a level and left_time. The nested pairs are optional and stay null
 * until set or read. The five scalar fields are required and always written.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"tribe_detail_info")]
    public class tribe_detail_info : IExtensible
    {
        private uint _tribeID;

        [ProtoMember(1, IsRequired = true, Name = @"tribeID", DataFormat = DataFormat.TwosComplement)]
        public uint tribeID
        {
            get { return _tribeID; }
            set { _tribeID = value; }
        }

        private int _tribeLevel;

        [ProtoMember(2, IsRequired = true, Name = @"tribeLevel", DataFormat = DataFormat.TwosComplement)]
        public int tribeLevel
        {
            get { return _tribeLevel; }
            set { _tribeLevel = value; }
        }

        private tribe_count_info _fight;

        /// <summary>
        /// Null when field 3 was absent, so reading fight.total without a check throws
        /// NullReferenceException.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"fight", DataFormat = DataFormat.Default)]
        public tribe_count_info fight
        {
            get { return _fight; }
            set { _fight = value; }
        }

        private uint _aid;

        [ProtoMember(4, IsRequired = true, Name = @"aid", DataFormat = DataFormat.TwosComplement)]
        public uint aid
        {
            get { return _aid; }
            set { _aid = value; }
        }

        private tribe_count_info _sell;

        [ProtoMember(5, IsRequired = false, Name = @"sell", DataFormat = DataFormat.Default)]
        public tribe_count_info sell
        {
            get { return _sell; }
            set { _sell = value; }
        }

        private uint _resID;

        /// <summary>
        /// resID is field 6, directly before res at field 7, and aid is field 4, between fight and
        /// sell. Protobuf-net writes fields in number order, not in property order.
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name = @"resID", DataFormat = DataFormat.TwosComplement)]
        public uint resID
        {
            get { return _resID; }
            set { _resID = value; }
        }

        private tribe_count_info _res;

        [ProtoMember(7, IsRequired = false, Name = @"res", DataFormat = DataFormat.Default)]
        public tribe_count_info res
        {
            get { return _res; }
            set { _res = value; }
        }

        private int _left_time;

        /// <summary>
        /// Signed, so a negative left_time is accepted and encodes in ten bytes.
        /// </summary>
        [ProtoMember(8, IsRequired = true, Name = @"left_time", DataFormat = DataFormat.TwosComplement)]
        public int left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
