/*
 * Reply to a mass operation: error_code, then mass_id and operationType with the same types as the
 * request's fields 1 and 2, and an optional reserve.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_Mass_Operation_response")]
    public class s2c_Mass_Operation_response : IExtensible
	{
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }
        /// <summary>
        /// In this reply mass_id and operationType sit at field numbers 2 and 3, one higher than in
        /// c2s_Mass_Operation_request, because error_code takes field 1.
        /// </summary>
        private uint _mass_id;

        [ProtoMember(2, IsRequired = true, Name = @"mass_id", DataFormat = DataFormat.TwosComplement)]
        public uint mass_id
        {
            get { return _mass_id; }
            set { _mass_id = value; }
        }
        private uint _operationType;

        [ProtoMember(3, IsRequired = true, Name = @"operationType", DataFormat = DataFormat.TwosComplement)]
        public uint operationType
        {
            get { return _operationType; }
            set { _operationType = value; }
        }
        /// <summary>
        /// 0 is the default and is not written, so a reader sees 0 both when reserve was unset and
        /// when it was set to 0.
        /// </summary>
        private uint _reserve = default(uint);

        [ProtoMember(4, IsRequired = false, Name = @"reserve", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint reserve
        {
            get { return _reserve; }
            set { _reserve = value; }
        }
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return null; }
	}
}
