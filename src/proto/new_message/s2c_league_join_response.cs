/*
 * Answer to an application to an alliance: a status code plus the 32-bit league_id applied to,
 * both sent as required unsigned varints.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The alliance applied to.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_league_join_response")]
    public class s2c_league_join_response : IExtensible
    {
        private uint _error_code;
        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// A league_id of 300 travels as tag 0x10 followed by bytes 0xAC 0x02. A league_id of 0 is
        /// still sent, as the tag plus one zero byte.
        /// </summary>
        private uint _league_id;
        [ProtoMember(2, IsRequired = true, Name = @"league_id", DataFormat = DataFormat.TwosComplement)]
        public uint league_id
        {
            get { return _league_id; }
            set { _league_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
