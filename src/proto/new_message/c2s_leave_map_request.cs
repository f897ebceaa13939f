/*
 * Sends a user id and a server id, both required unsigned varints, under tags 1 and 2.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Leaves the world map.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_leave_map_request")]
    public class c2s_leave_map_request : IExtensible
    {
        /// <summary>
        /// The 64-bit user id uses tag 1.
        /// </summary>
        private ulong _user_id;

        [ProtoMember(1, IsRequired = true, Name = @"user_id", DataFormat = DataFormat.TwosComplement)]
        public ulong user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }

        /// <summary>
        /// The server id is 32-bit. Because the member is required, it is written even when its
        /// value is 0.
        /// </summary>
        private uint _server_id;

        [ProtoMember(2, IsRequired = true, Name = @"server_id", DataFormat = DataFormat.TwosComplement)]
        public uint server_id
        {
            get { return _server_id; }
            set { _server_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
