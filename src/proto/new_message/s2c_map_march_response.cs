/*
 * Reply to a march request. It carries a castle id, a march id and its remaining time, a list of
 * MarchSpeedInfo entries, an error code, a colour value and an optional reserve string. The
 * scalars are required fields, the list is repeated field 4, and reserve is optional field 7.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using proto.new_message;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_map_march_response")]
    public class s2c_map_march_response : IExtensible
    {
        private uint _castle_id;

        [ProtoMember(1, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint castle_id
        {
            get { return _castle_id; }
            set { _castle_id = value; }
        }


        private uint _marching_id;

        [ProtoMember(2, IsRequired = true, Name = @"marching_id", DataFormat = DataFormat.TwosComplement)]
        public uint marching_id
        {
            get { return _marching_id; }
            set { _marching_id = value; }
        }


        /// <summary>
        /// marching_left_time is signed, so a negative value such as -1 can be sent, but it encodes
        /// as ten bytes.
        /// </summary>
        private int _marching_left_time;

        [ProtoMember(3, IsRequired = true, Name = @"marching_left_time", DataFormat = DataFormat.TwosComplement)]
        public int marching_left_time
        {
            get { return _marching_left_time; }
            set { _marching_left_time = value; }
        }


        /// <summary>
        /// The list is readonly and created eagerly, so Speedlist is never null and has no setter.
        /// Protobuf-net fills it through the getter, adding one entry for each field-4 item it
        /// reads. An empty list writes nothing and reads back empty.
        /// </summary>
        private readonly System.Collections.Generic.List<MarchSpeedInfo> _Speedlist = new System.Collections.Generic.List<MarchSpeedInfo>();

        [ProtoMember(4, Name = @"Speedlist", DataFormat = DataFormat.Default)]
        public System.Collections.Generic.List<MarchSpeedInfo> Speedlist
        {
            get { return _Speedlist; }
        }


        private uint _error_code;

        [ProtoMember(5, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }
        private int _marching_color;

        [ProtoMember(6, IsRequired = true, Name = @"marching_color", DataFormat = DataFormat.TwosComplement)]
        public int marching_color
        {
            get { return _marching_color; }
            set { _marching_color = value; }
        }
        /// <summary>
        /// With DefaultValue("") and a matching initializer, an empty reserve is not written, and
        /// an absent field 7 reads back as "".
        /// </summary>
        private string _reserve = "";

        [ProtoMember(7, IsRequired = false, Name = @"reserve", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string reserve
        {
            get { return _reserve; }
            set { _reserve = value; }
        }

        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }

    }
}
