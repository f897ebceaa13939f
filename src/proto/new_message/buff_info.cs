/*
 * Describes one active buff as a protobuf-net message covering which buff it is, who gave it and
 * from where, and its timers. All fields are required, so each one is written even at zero or
 * empty.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"buff_info")]
    public class buff_info : IExtensible
    {
        private uint _buff_id;

        [ProtoMember(1, IsRequired = true, Name = @"buff_id", DataFormat = DataFormat.TwosComplement)]
        public uint buff_id
        {
            get { return _buff_id; }
            set { _buff_id = value; }
        }

        private uint _buff_from_id;

        [ProtoMember(2, IsRequired = true, Name = @"buff_from_id", DataFormat = DataFormat.TwosComplement)]
        public uint buff_from_id
        {
            get { return _buff_from_id; }
            set { _buff_from_id = value; }
        }

        /// <summary>
        /// The field starts empty, so when it is never set, the required name is sent as a
        /// zero-length string instead of being skipped.
        /// </summary>
        private string _player_name = "";

        [ProtoMember(3, IsRequired = true, Name = @"player_name", DataFormat = DataFormat.Default)]
        public string player_name
        {
            get { return _player_name; }
            set { _player_name = value; }
        }

        /// <summary>
        /// left_time and total_time are set independently; this class does not bound one by the
        /// other.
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

        private uint _kingdom;

        [ProtoMember(6, IsRequired = true, Name = @"kingdom", DataFormat = DataFormat.TwosComplement)]
        public uint kingdom
        {
            get { return _kingdom; }
            set { _kingdom = value; }
        }

        private int _buff_from_x;

        /// <summary>
        /// buff_from_x and buff_from_y use tags 7 and 8 (key bytes 0x38 and 0x40). As plain
        /// varints, coordinates from 0 to 127 take one byte each and negative ones take ten.
        /// </summary>
        [ProtoMember(7, IsRequired = true, Name = @"buff_from_x", DataFormat = DataFormat.TwosComplement)]
        public int buff_from_x
        {
            get { return _buff_from_x; }
            set { _buff_from_x = value; }
        }

        private int _buff_from_y;

        [ProtoMember(8, IsRequired = true, Name = @"buff_from_y", DataFormat = DataFormat.TwosComplement)]
        public int buff_from_y
        {
            get { return _buff_from_y; }
            set { _buff_from_y = value; }
        }

        /// <summary>
        /// Returning null keeps no extension store, so unknown incoming tags are dropped on read.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
