/*
 * Holds a config text keyed by a type string; both are strings that start empty instead of null.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// A server config text; config is empty when the player has none yet.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_get_config_response")]
    public class s2c_get_config_response : IExtensible
    {
        /// <summary>
        /// Required, so type is written even when it is the empty string.
        /// </summary>
        private string _type = "";

        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.Default)]
        public string type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Optional with DefaultValue "", so an empty config is left out, and a reply that omits
        /// tag 2 reads back as "".
        /// </summary>
        private string _config = "";

        [ProtoMember(2, IsRequired = false, Name = @"config", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string config
        {
            get { return _config; }
            set { _config = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
