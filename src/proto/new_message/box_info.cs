/*
 * Describes one timed box as a protobuf-net message of five required varint fields. The code sets
 * and reads them without deriving any value from another.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// A timed reward box: its BoxType, the item it gives, and its timer in seconds.
    /// </summary>
    [Serializable, ProtoContract(Name = @"box_info")]
    public class box_info : IExtensible
    {
        private int _type;
        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private uint _itemid;
        /// <summary>
        /// itemid is a uint, and its largest value, 4294967295, fits in a five-byte varint.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"itemid", DataFormat = DataFormat.TwosComplement)]
        public uint itemid
        {
            get { return _itemid; }
            set { _itemid = value; }
        }

        private int _itemcount;
        [ProtoMember(3, IsRequired = true, Name = @"itemcount", DataFormat = DataFormat.TwosComplement)]
        public int itemcount
        {
            get { return _itemcount; }
            set { _itemcount = value; }
        }

        /// <summary>
        /// left_time and total_time are independent fields, and nothing here keeps one within the
        /// other. Any ratio drawn from them needs a check for a total_time of 0.
        /// </summary>
        private int _left_time;
        [ProtoMember(4, IsRequired = true, Name = @"left_time", DataFormat = DataFormat.TwosComplement)]
        public int left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }

        private int _total_time;
        [ProtoMember(5, IsRequired = true, Name = @"total_time", DataFormat = DataFormat.TwosComplement)]
        public int total_time
        {
            get { return _total_time; }
            set { _total_time = value; }
        }

        /// <summary>
        /// With no extension object, fields the class does not declare are not kept after reading.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
