/*
 * Reports an error_code, an item string, a signed type and a box_Id. All four are required, and
 * protobuf-net writes them on every serialize in tag order 1 to 4.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_Open_Magic_Box_Response")]
    public class s2c_Open_Magic_Box_Response : IExtensible
    {
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// Starts as "" so this required string is never null on a fresh instance; its content is
        /// carried as-is and not parsed here.
        /// </summary>
        private string _item = "";

        [ProtoMember(2, IsRequired = true, Name = @"item", DataFormat = DataFormat.Default)]
        public string item
        {
            get { return _item; }
            set { _item = value; }
        }

        /// <summary>
        /// Signed, unlike the uint fields around it, so negative values round-trip but cost ten
        /// bytes each as TwosComplement varints.
        /// </summary>
        private int _type;

        [ProtoMember(3, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private uint _box_Id;

        [ProtoMember(4, IsRequired = true, Name = @"box_Id", DataFormat = DataFormat.TwosComplement)]
        public uint box_Id
        {
            get { return _box_Id; }
            set { _box_Id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
