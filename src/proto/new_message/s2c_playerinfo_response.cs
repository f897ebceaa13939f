/*
 * Carries a player lookup result: a numeric error_id, an optional role_info sub-message and
 * user_id, all serialized by protobuf-net under the contract name on the class.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_playerinfo_response")]
    public class s2c_playerinfo_response : IExtensible
    {
        private uint _error_id;

        [ProtoMember(1, IsRequired = true, Name = @"error_id", DataFormat = DataFormat.TwosComplement)]
        public uint error_id
        {
            get { return _error_id; }
            set { _error_id = value; }
        }

        private role_info _role_info;

        /// <summary>
        /// IsRequired = false, so a null role_info writes nothing for field 2, and a fresh instance
        /// decoded from bytes without field 2 keeps it null; check it before use.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"role_info", DataFormat = DataFormat.Default)]
        public role_info role_info
        {
            get { return _role_info; }
            set { _role_info = value; }
        }

        private ulong _user_id;

        /// <summary>
        /// user_id is a 64-bit unsigned varint that can take up to ten bytes; being required, it is
        /// sent even when it is 0.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"user_id", DataFormat = DataFormat.TwosComplement)]
        public ulong user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
