/*
 * Carries two strings, a config type and its config text, as required length-delimited protobuf
 * fields 1 and 2. The text goes out as-is, with no parsing or checks here, and both strings start
 * empty so a new request always has something to write.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_set_config_request")]
    public class c2s_set_config_request : IExtensible
    {
        private string _type = "";

        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.Default)]
        public string type
        {
            get { return _type; }
            set { _type = value; }
        }

        private string _config = "";

        [ProtoMember(2, IsRequired = true, Name = @"config", DataFormat = DataFormat.Default)]
        public string config
        {
            get { return _config; }
            set { _config = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
