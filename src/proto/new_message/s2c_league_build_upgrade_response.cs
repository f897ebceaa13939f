/*
 * Reply message for protobuf-net with a required unsigned error code and an optional nested
 * league_build_info at field 2.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_league_build_upgrade_response")]
    public class s2c_league_build_upgrade_response : IExtensible
    {
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// Marked not required: it is skipped when null and left null when absent from a reply, so
        /// readers should check it.
        /// </summary>
        private league_build_info _league_build;

        [ProtoMember(2, IsRequired = false, Name = @"league_build", DataFormat = DataFormat.Default)]
        public league_build_info league_build
        {
            get { return _league_build; }
            set { _league_build = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
