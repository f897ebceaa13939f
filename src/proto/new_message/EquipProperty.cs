/*
 * Pairs a property key string with an int value as a protobuf-net message. Both fields are
 * required and are written even when empty or zero.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// One property of an equipment or hero: a hero_attribute key and its value.
    /// </summary>
    [Serializable, ProtoContract(Name = @"EquipProperty")]
    public class EquipProperty : IExtensible
    {
        /// <summary>
        /// propertytype starts as an empty string, so a new instance has a key to write before it
        /// is set.
        /// </summary>
        private string _propertytype = "";
        [ProtoMember(1, IsRequired = true, Name = @"propertytype", DataFormat = DataFormat.Default)]
        public string propertytype
        {
            get { return _propertytype; }
            set { _propertytype = value; }
        }

        private int _value;
        [ProtoMember(2, IsRequired = true, Name = @"value", DataFormat = DataFormat.TwosComplement)]
        public int value
        {
            get { return _value; }
            set { _value = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
