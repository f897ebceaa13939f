/*
 * Protobuf-net reply with a result code, a signed refresh_time, an optional LeagueTechnology at
 * tag 3 and a list of LeagueTechnology entries under sys_tech. The two scalars are always written;
 * league_tech is written only when it is set.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_league_technology_base_info_response")]
    public class s2c_league_technology_base_info_response : IExtensible
    {
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        private int _refresh_time;

        [ProtoMember(2, IsRequired = true, Name = @"refresh_time", DataFormat = DataFormat.TwosComplement)]
        public int refresh_time
        {
            get { return _refresh_time; }
            set { _refresh_time = value; }
        }

        /// <summary>
        /// Not required and with no initializer, so it stays null when the sender omits tag 3. Test
        /// for null before use.
        /// </summary>
        private LeagueTechnology _league_tech;

        [ProtoMember(3, IsRequired = false, Name = @"league_tech", DataFormat = DataFormat.Default)]
        public LeagueTechnology league_tech
        {
            get { return _league_tech; }
            set { _league_tech = value; }
        }

        /// <summary>
        /// Each entry goes out as its own tag-4 sub-message, in list order. An empty list writes
        /// nothing, and a reader still gets this non-null list.
        /// </summary>
        private readonly List<LeagueTechnology> _sys_tech = new List<LeagueTechnology>();

        [ProtoMember(4, Name = @"sys_tech", DataFormat = DataFormat.Default)]
        public List<LeagueTechnology> sys_tech
        {
            get { return _sys_tech; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
