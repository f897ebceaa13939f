/*
 * Server answer to changing the alliance flag: a status code plus an optional league_flag_info.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The flag now in force.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_league_flag_response")]
    public class s2c_league_flag_response : IExtensible
    {
        private uint _error_code;
        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// Has no initializer, so league_flag is null until field 2 is decoded or assigned.
        /// protobuf-net skips it while null because it is not required.
        /// </summary>
        private league_flag_info _league_flag;
        [ProtoMember(2, IsRequired = false, Name = @"league_flag", DataFormat = DataFormat.Default)]
        public league_flag_info league_flag
        {
            get { return _league_flag; }
            set { _league_flag = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
