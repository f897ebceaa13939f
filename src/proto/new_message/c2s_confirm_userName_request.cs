/*
 * Sends one player name as a required length-delimited string under tag 1. The setter stores
 * whatever it is given, with no trimming or length check.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Checks that a player name exists.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_confirm_userName_request")]
    public class c2s_confirm_userName_request : IExtensible
    {
        private string _user_name;

        [ProtoMember(1, IsRequired = true, Name = @"user_name", DataFormat = DataFormat.Default)]
        public string user_name
        {
            get { return _user_name; }
            set { _user_name = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
