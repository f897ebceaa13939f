/*
 * Reports an error_id, an op value and one C_Info, all three marked required. The two numbers are
 * varints, and info is a nested, length-prefixed message at tag 3.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Result of adding or removing a map bookmark.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_Op_CollectType_Response")]
    public class s2c_Op_CollectType_Response : IExtensible
    {
        private int _error_id;

        [ProtoMember(1, IsRequired = true, Name = @"error_id", DataFormat = DataFormat.TwosComplement)]
        public int error_id
        {
            get { return _error_id; }
            set { _error_id = value; }
        }

        private uint _op;

        [ProtoMember(2, IsRequired = true, Name = @"op", DataFormat = DataFormat.TwosComplement)]
        public uint op
        {
            get { return _op; }
            set { _op = value; }
        }

        /// <summary>
        /// Starts null, unlike the two scalars beside it, so code building a reply assigns it
        /// explicitly.
        /// </summary>
        private C_Info _info;

        [ProtoMember(3, IsRequired = true, Name = @"info", DataFormat = DataFormat.Default)]
        public C_Info info
        {
            get { return _info; }
            set { _info = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
