using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for one server config text, chosen by type (role_cfg, push_cfg).
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_get_config_request")]
    public class c2s_get_config_request : IExtensible
    {
        private string _type = "";

        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.Default)]
        public string type
        {
            get { return _type; }
            set { _type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
