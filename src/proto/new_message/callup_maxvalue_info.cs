/*
 * Holds a city id and its limit as two required varints under tags 1 and 2, which protobuf-net
 * writes even when they are zero.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The call-up limit of a city.
    /// </summary>
    [Serializable, ProtoContract(Name = @"callup_maxvalue_info")]
    public class callup_maxvalue_info : IExtensible
    {
        /// <summary>
        /// Signed, unlike the uint city ids in the request messages, so ids above int.MaxValue do
        /// not fit here.
        /// </summary>
        private int _city_id;

        [ProtoMember(1, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public int city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        private uint _maxvalue;

        [ProtoMember(2, IsRequired = true, Name = @"maxvalue", DataFormat = DataFormat.TwosComplement)]
        public uint maxvalue
        {
            get { return _maxvalue; }
            set { _maxvalue = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
