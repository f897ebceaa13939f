/*
 * Describes a chat sender as a protobuf-net message with seven required fields; ChatRecord embeds
 * it as its optional role field. The accessors only store and return their backing fields.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The sender of a chat message, as shown beside it (ChatRecord.role).
    /// </summary>
    [Serializable, ProtoContract(Name = @"ChatRoleInfo")]
    public class ChatRoleInfo : IExtensible
    {
        /// <summary>
        /// role_id is a 64-bit unsigned varint, so it takes one to ten bytes depending on its size.
        /// </summary>
        private ulong _role_id;

        [ProtoMember(1, IsRequired = true, Name = @"role_id", DataFormat = DataFormat.TwosComplement)]
        public ulong role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }

        /// <summary>
        /// role_name, league_flag and tile have no initializer, so they are null on a new instance
        /// until set, unlike the empty-string defaults used by CastleInfo and C_Info.
        /// </summary>
        private string _role_name;

        [ProtoMember(2, IsRequired = true, Name = @"role_name", DataFormat = DataFormat.Default)]
        public string role_name
        {
            get { return _role_name; }
            set { _role_name = value; }
        }

        /// <summary>
        /// headIcon is a signed int sent as a TwosComplement varint, so values below zero cost ten
        /// bytes.
        /// </summary>
        private int _headIcon;

        [ProtoMember(3, IsRequired = true, Name = @"headIcon", DataFormat = DataFormat.TwosComplement)]
        public int headIcon
        {
            get { return _headIcon; }
            set { _headIcon = value; }
        }

        /// <summary>
        /// vip_level is unsigned and vip_active is a signed int. They are separate values, and
        /// nothing here links them.
        /// </summary>
        private uint _vip_level;

        [ProtoMember(4, IsRequired = true, Name = @"vip_level", DataFormat = DataFormat.TwosComplement)]
        public uint vip_level
        {
            get { return _vip_level; }
            set { _vip_level = value; }
        }

        private int _vip_active;

        [ProtoMember(5, IsRequired = true, Name = @"vip_active", DataFormat = DataFormat.TwosComplement)]
        public int vip_active
        {
            get { return _vip_active; }
            set { _vip_active = value; }
        }

        private string _league_flag;

        [ProtoMember(6, IsRequired = true, Name = @"league_flag", DataFormat = DataFormat.Default)]
        public string league_flag
        {
            get { return _league_flag; }
            set { _league_flag = value; }
        }

        private string _tile;

        [ProtoMember(7, IsRequired = true, Name = @"tile", DataFormat = DataFormat.Default)]
        public string tile
        {
            get { return _tile; }
            set { _tile = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
