/*
 * Answers a name check for a given Repetition_Name_Type with the flag is_repetition.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_repetition_name_response")]
    public class s2c_repetition_name_response : IExtensible
    {
        private Repetition_Name_Type _name_type;

        [ProtoMember(1, IsRequired = true, Name = @"name_type", DataFormat = DataFormat.TwosComplement)]
        public Repetition_Name_Type name_type
        {
            get { return _name_type; }
            set { _name_type = value; }
        }

        private bool _is_repetition;

        /// <summary>
        /// A bool in the default format is a varint of 0 or 1; because the field is required, false
        /// is still sent, as the bytes 10 00.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"is_repetition", DataFormat = DataFormat.Default)]
        public bool is_repetition
        {
            get { return _is_repetition; }
            set { _is_repetition = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
