/*
 * Protobuf-net message of four required fields: a 64-bit user id, a kingdom number and two
 * strings. Each property only stores its backing field, and protobuf-net reads and writes them by
 * tags 1 to 4. The peer decodes by those tags, not by the names, so the tags must stay fixed.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Login to the gate server with the session key given by the login server.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_login_game_request")]
    public class c2s_login_game_request : IExtensible
    {
        private ulong _user_id;

        [ProtoMember(1, IsRequired = true, Name = @"user_id", DataFormat = DataFormat.TwosComplement)]
        public ulong user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }

        private uint _kingdom;

        [ProtoMember(2, IsRequired = true, Name = @"kingdom", DataFormat = DataFormat.TwosComplement)]
        public uint kingdom
        {
            get { return _kingdom; }
            set { _kingdom = value; }
        }

        /// <summary>
        /// Strings start empty rather than null, so an unset session key still goes out as a
        /// zero-length field because IsRequired writes it anyway.
        /// </summary>
        private string _session_key = "";

        [ProtoMember(3, IsRequired = true, Name = @"session_key", DataFormat = DataFormat.Default)]
        public string session_key
        {
            get { return _session_key; }
            set { _session_key = value; }
        }

        private string _name = "";

        [ProtoMember(4, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
