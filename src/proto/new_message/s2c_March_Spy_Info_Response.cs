/*
 * Returns an error_id, a march_id and a spy_info string, all required and all written on every
 * serialize.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_March_Spy_Info_Response")]
    public class s2c_March_Spy_Info_Response : IExtensible
    {
        private uint _error_id;

        [ProtoMember(1, IsRequired = true, Name = @"error_id", DataFormat = DataFormat.TwosComplement)]
        public uint error_id
        {
            get { return _error_id; }
            set { _error_id = value; }
        }

        private uint _march_id;

        [ProtoMember(2, IsRequired = true, Name = @"march_id", DataFormat = DataFormat.TwosComplement)]
        public uint march_id
        {
            get { return _march_id; }
            set { _march_id = value; }
        }

        /// <summary>
        /// Starts as "" so a new instance has a string to write for this required field. A value of
        /// "abc" goes out as key 0x1A, length 3, then three UTF-8 bytes.
        /// </summary>
        private string _spy_info = "";

        [ProtoMember(3, IsRequired = true, Name = @"spy_info", DataFormat = DataFormat.Default)]
        public string spy_info
        {
            get { return _spy_info; }
            set { _spy_info = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
