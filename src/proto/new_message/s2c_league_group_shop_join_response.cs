/*
 * Answer to joining a group buy that carries only errcode in field 1. errcode is a signed int,
 * unlike the uint error_code of most answers here.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_league_group_shop_join_response")]
    public class s2c_league_group_shop_join_response : IExtensible
    {
        private int _errcode;

        [ProtoMember(1, IsRequired = true, Name = @"errcode", DataFormat = DataFormat.TwosComplement)]
        public int errcode
        {
            get { return _errcode; }
            set { _errcode = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
