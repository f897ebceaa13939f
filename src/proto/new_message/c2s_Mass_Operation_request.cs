/*
 * Request to apply an operation to a mass. mass_id and operationType are required uint fields 1
 * and 2, and reserve is an optional uint field 3.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_Mass_Operation_request")]
    public class c2s_Mass_Operation_request : IExtensible
	{
        private uint _mass_id;

        [ProtoMember(1, IsRequired = true, Name = @"mass_id", DataFormat = DataFormat.TwosComplement)]
        public uint mass_id
        {
            get { return _mass_id; }
            set { _mass_id = value; }
        }
        private uint _operationType;

        [ProtoMember(2, IsRequired = true, Name = @"operationType", DataFormat = DataFormat.TwosComplement)]
        public uint operationType
        {
            get { return _operationType; }
            set { _operationType = value; }
        }
        /// <summary>
        /// reserve starts at 0, and DefaultValue(default(uint)) makes protobuf-net skip writing it
        /// when it is 0. As a result, an unset reserve and an explicit 0 look the same to whoever
        /// reads the message.
        /// </summary>
        private uint _reserve = default(uint);

        [ProtoMember(3, IsRequired = false, Name = @"reserve", DataFormat = DataFormat.TwosComplement)]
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
