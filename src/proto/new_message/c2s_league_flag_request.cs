/*
 * Sends a league id and an optional nested flag object. The nested type is serialized as an
 * embedded message under tag 2.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Sets the flag of the alliance.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_league_flag_request")]
    public class c2s_league_flag_request : IExtensible
    {
        private uint _league_id;
        [ProtoMember(1, IsRequired = true, Name = @"league_id", DataFormat = DataFormat.TwosComplement)]
        public uint league_id
        {
            get { return _league_id; }
            set { _league_id = value; }
        }

        /// <summary>
        /// Null until set and marked not required, so a request with no flag writes only the league
        /// id. Setting it adds the whole embedded flag message.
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
