/*
 * Protobuf-net contract for a response of a required unsigned error_code and an optional string
 * data.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_useitem_response")]
    public class s2c_useitem_response : IExtensible
    {
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// Starts as "" to match the DefaultValue below. Protobuf-net skips writing a value equal
        /// to that default, so an empty string never reaches the wire and reads back as this
        /// initial "".
        /// </summary>
        private string _data = "";

        // What the use gives back, such as a treasure map's target (JSON); empty for most items.
        [ProtoMember(2, IsRequired = false, Name = @"data", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string data
        {
            get { return _data; }
            set { _data = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
