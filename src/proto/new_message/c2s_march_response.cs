/*
 * Protobuf-net message returning the outcome of a march: an error code, the castle and marching
 * ids, a remaining time, a list of speed entries and a color value. Every scalar is required and
 * is written even at zero.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_march_response")]
    public class c2s_march_response : IExtensible
    {
        /// <summary>
        /// Unsigned varint at tag 1. This class does not interpret it, so what a value such as 0
        /// means is up to the code that reads it.
        /// </summary>
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        private uint _castle_id;

        [ProtoMember(2, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint castle_id
        {
            get { return _castle_id; }
            set { _castle_id = value; }
        }

        private uint _marching_id;

        [ProtoMember(3, IsRequired = true, Name = @"marching_id", DataFormat = DataFormat.TwosComplement)]
        public uint marching_id
        {
            get { return _marching_id; }
            set { _marching_id = value; }
        }

        /// <summary>
        /// Signed, so a negative time can be represented; it would be encoded as a ten-byte varint.
        /// </summary>
        private int _marching_left_time;

        [ProtoMember(4, IsRequired = true, Name = @"marching_left_time", DataFormat = DataFormat.TwosComplement)]
        public int marching_left_time
        {
            get { return _marching_left_time; }
            set { _marching_left_time = value; }
        }

        /// <summary>
        /// Get-only list at tag 5, named Speedlist on the wire. Callers add entries rather than
        /// replace the list.
        /// </summary>
        private readonly List<MarchSpeedInfo> _Speedlist = new List<MarchSpeedInfo>();

        [ProtoMember(5, Name = @"Speedlist", DataFormat = DataFormat.Default)]
        public List<MarchSpeedInfo> Speedlist
        {
            get { return _Speedlist; }
        }

        private int _marching_color;

        [ProtoMember(6, IsRequired = true, Name = @"marching_color", DataFormat = DataFormat.TwosComplement)]
        public int marching_color
        {
            get { return _marching_color; }
            set { _marching_color = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
