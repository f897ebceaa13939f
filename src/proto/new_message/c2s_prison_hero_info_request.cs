using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for the heroes held in the prison of a castle; answered by s2c_prison_hero_info_response.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_prison_hero_info_request")]
    public class c2s_prison_hero_info_request : IExtensible
    {
        private uint _castle_id;

        [ProtoMember(1, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint castle_id
        {
            get { return _castle_id; }
            set { _castle_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
