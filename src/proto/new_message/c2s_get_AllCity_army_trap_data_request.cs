using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for the troops and traps of every city of the user.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_get_AllCity_army_trap_data_request")]
    public class c2s_get_AllCity_army_trap_data_request : IExtensible
    {
        private ulong _user_id;

        [ProtoMember(1, IsRequired = true, Name = @"user_id", DataFormat = DataFormat.TwosComplement)]
        public ulong user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
