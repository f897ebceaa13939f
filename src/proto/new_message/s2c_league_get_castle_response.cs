/*
 * Server answer to fetching an alliance castle: a status code and an optional league_castle_info,
 * the same shape as the castle-creation answer.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_league_get_castle_response")]
    public class s2c_league_get_castle_response : IExtensible
    {
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// Null until field 2 is decoded, since nothing fills it by default.
        /// </summary>
        private league_castle_info _info;

        [ProtoMember(2, IsRequired = false, Name = @"info", DataFormat = DataFormat.Default)]
        public league_castle_info info
        {
            get { return _info; }
            set { _info = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
