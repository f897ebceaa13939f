/*
 * Wraps a league_base_info message with an optional string; both fields are optional, so an unset
 * base_info and an empty reverse are both left out of the output.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"league_base_info_ex")]
    public class league_base_info_ex : IExtensible
    {
        private league_base_info _base_info;

        [ProtoMember(1, IsRequired = false, Name = @"base_info", DataFormat = DataFormat.Default)]
        public league_base_info base_info
        {
            get { return _base_info; }
            set { _base_info = value; }
        }

        /// <summary>
        /// The initial empty string matches DefaultValue, which is what lets an untouched value be
        /// omitted.
        /// </summary>
        private string _reverse = "";

        [ProtoMember(2, IsRequired = false, Name = @"reverse", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string reverse
        {
            get { return _reverse; }
            set { _reverse = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
