/*
 * Protobuf-net contract for a response with five required varint fields: unsigned error_id and
 * city_id, and signed op_type, op_id and param2.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_use_timegold_response")]
    public class s2c_use_timegold_response : IExtensible
    {
        private uint _error_id;

        [ProtoMember(1, IsRequired = true, Name = @"error_id", DataFormat = DataFormat.TwosComplement)]
        public uint error_id
        {
            get { return _error_id; }
            set { _error_id = value; }
        }

        private int _op_type;

        /// <summary>
        /// op_type and op_id are signed, so a negative value is legal in the type, but it costs ten
        /// bytes as a varint.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"op_type", DataFormat = DataFormat.TwosComplement)]
        public int op_type
        {
            get { return _op_type; }
            set { _op_type = value; }
        }

        private uint _city_id;

        [ProtoMember(3, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        private int _op_id;

        [ProtoMember(4, IsRequired = true, Name = @"op_id", DataFormat = DataFormat.TwosComplement)]
        public int op_id
        {
            get { return _op_id; }
            set { _op_id = value; }
        }

        private int _param2;

        /// <summary>
        /// Required like the rest, so param2 is written as 0 when never set.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"param2", DataFormat = DataFormat.TwosComplement)]
        public int param2
        {
            get { return _param2; }
            set { _param2 = value; }
        }

        /// <summary>
        /// Returns null even when asked to create an extension object, so fields with undeclared
        /// numbers are not kept.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
