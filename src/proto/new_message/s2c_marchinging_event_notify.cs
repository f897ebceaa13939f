/*
 * Protobuf-net notify with a MarchInfo, a signed march_event and a castle_id at tags 1 to 3. All
 * three are required, so the numbers are written even when they are zero.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// A march changes state; march_event tells which change.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_marchinging_event_notify")]
    public class s2c_marchinging_event_notify : IExtensible
    {
        private MarchInfo _marching_info;

        [ProtoMember(1, IsRequired = true, Name = @"marching_info", DataFormat = DataFormat.Default)]
        public MarchInfo marching_info
        {
            get { return _marching_info; }
            set { _marching_info = value; }
        }

        /// <summary>
        /// Plain signed varint. The contract gives no named values for march_event, so readers
        /// compare raw numbers, and a negative code would take ten bytes.
        /// </summary>
        private int _march_event;

        [ProtoMember(2, IsRequired = true, Name = @"march_event", DataFormat = DataFormat.TwosComplement)]
        public int march_event
        {
            get { return _march_event; }
            set { _march_event = value; }
        }

        /// <summary>
        /// castle_id is at tag 3, the same tag it has in s2c_marching_return_response.
        /// </summary>
        private uint _castle_id;

        [ProtoMember(3, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint castle_id
        {
            get { return _castle_id; }
            set { _castle_id = value; }
        }

        /// <summary>
        /// The null extension object drops any tag above 3 on read.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
