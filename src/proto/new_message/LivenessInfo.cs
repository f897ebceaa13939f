/*
 * Carries the progress of one liveness condition as a protobuf-net message with two required int
 * fields on tags 1 and 2. Because they are required, both are written as varints even when zero.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Progress of one liveness condition.
    /// </summary>
    [Serializable, ProtoContract(Name = @"LivenessInfo")]
    public class LivenessInfo : IExtensible
    {
        private int _liveness_id;
        [ProtoMember(1, IsRequired = true, Name = @"liveness_id", DataFormat = DataFormat.TwosComplement)]
        public int liveness_id
        {
            get { return _liveness_id; }
            set { _liveness_id = value; }
        }

        private int _liveness_value;
        [ProtoMember(2, IsRequired = true, Name = @"liveness_value", DataFormat = DataFormat.TwosComplement)]
        public int liveness_value
        {
            get { return _liveness_value; }
            set { _liveness_value = value; }
        }

        /// <summary>
        /// Returning null gives the message no extension store, so it holds nothing beyond its two
        /// tagged fields.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
