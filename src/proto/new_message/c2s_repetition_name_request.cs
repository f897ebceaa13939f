/*
 * Protobuf-net message pairing a Repetition_Name_Type value with a name string, both required.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_repetition_name_request")]
    public class c2s_repetition_name_request : IExtensible
    {
        private Repetition_Name_Type _name_type;

        [ProtoMember(1, IsRequired = true, Name = @"name_type", DataFormat = DataFormat.TwosComplement)]
        public Repetition_Name_Type name_type
        {
            get { return _name_type; }
            set { _name_type = value; }
        }

        /// <summary>
        /// Starts empty, so an unset name is still sent as a zero-length string. The name is stored
        /// as given, with no trimming or length check.
        /// </summary>
        private string _name = "";

        [ProtoMember(2, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
