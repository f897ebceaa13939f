/*
 * Carries one attribute as a protobuf-net message with a type code and four value slots of
 * different kinds. All five fields are required, so every slot is written whatever fieldType
 * holds.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"attr_info")]
    public class attr_info : IExtensible
    {
        private int _fieldType;

        [ProtoMember(1, IsRequired = true, Name = @"fieldType", DataFormat = DataFormat.TwosComplement)]
        public int fieldType
        {
            get { return _fieldType; }
            set { _fieldType = value; }
        }

        private int _int32value;

        [ProtoMember(2, IsRequired = true, Name = @"int32value", DataFormat = DataFormat.TwosComplement)]
        public int int32value
        {
            get { return _int32value; }
            set { _int32value = value; }
        }

        private long _int64value;

        /// <summary>
        /// int64value is a plain varint, so any negative number takes ten bytes.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"int64value", DataFormat = DataFormat.TwosComplement)]
        public long int64value
        {
            get { return _int64value; }
            set { _int64value = value; }
        }

        private float _floatvalue;

        /// <summary>
        /// FixedSize gives wire type 5: key byte 0x25, then the float's four little-endian bytes,
        /// whatever its value.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"floatvalue", DataFormat = DataFormat.FixedSize)]
        public float floatvalue
        {
            get { return _floatvalue; }
            set { _floatvalue = value; }
        }

        /// <summary>
        /// The field starts empty, so the required stringvalue is never null when it is unused.
        /// </summary>
        private string _stringvalue = "";

        [ProtoMember(5, IsRequired = true, Name = @"stringvalue", DataFormat = DataFormat.Default)]
        public string stringvalue
        {
            get { return _stringvalue; }
            set { _stringvalue = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
