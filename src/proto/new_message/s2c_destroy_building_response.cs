/*
 * Answers a demolition request with an error_code, the affected building's city_build_info and the
 * city_id, all three required fields tagged 1 to 3.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The building being torn down.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_destroy_building_response")]
    public class s2c_destroy_building_response : IExtensible
    {
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// A nested message, required at tag 2 and written as a length-delimited sub-message; the
        /// field has no initializer, so it stays null until set or decoded.
        /// </summary>
        private city_build_info _build_info;

        [ProtoMember(2, IsRequired = true, Name = @"build_info", DataFormat = DataFormat.Default)]
        public city_build_info build_info
        {
            get { return _build_info; }
            set { _build_info = value; }
        }

        private uint _city_id;

        [ProtoMember(3, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
