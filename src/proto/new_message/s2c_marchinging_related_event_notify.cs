/*
 * Protobuf-net notify with two required fields: a MarchInfo at tag 1 and a signed march_event at
 * tag 2. It has no castle id.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// An event of a march aimed at the player.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_marchinging_related_event_notify")]
    public class s2c_marchinging_related_event_notify : IExtensible
    {
        private MarchInfo _marching_info;

        [ProtoMember(1, IsRequired = true, Name = @"marching_info", DataFormat = DataFormat.Default)]
        public MarchInfo marching_info
        {
            get { return _marching_info; }
            set { _marching_info = value; }
        }

        /// <summary>
        /// Uses the same tags as the first two fields of s2c_marchinging_event_notify. Bytes of
        /// that message read here keep those two fields and drop castle_id as unknown.
        /// </summary>
        private int _march_event;

        [ProtoMember(2, IsRequired = true, Name = @"march_event", DataFormat = DataFormat.TwosComplement)]
        public int march_event
        {
            get { return _march_event; }
            set { _march_event = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
