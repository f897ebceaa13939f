/*
 * Protobuf-net notify with a required castle_id at tag 1, an optional MarchInfo at tag 2 and a
 * required signed march_event at tag 3.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_marchinging_self_event_notify")]
    public class s2c_marchinging_self_event_notify : IExtensible
    {
        private uint _castle_id;

        [ProtoMember(1, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint castle_id
        {
            get { return _castle_id; }
            set { _castle_id = value; }
        }

        /// <summary>
        /// Unlike the other march notifies shown, this MarchInfo is optional. It is left out when
        /// null and stays null on read, so test it first.
        /// </summary>
        private MarchInfo _marching_info;

        [ProtoMember(2, IsRequired = false, Name = @"marching_info", DataFormat = DataFormat.Default)]
        public MarchInfo marching_info
        {
            get { return _marching_info; }
            set { _marching_info = value; }
        }

        /// <summary>
        /// march_event is at tag 3 here, not at tag 2 as in the other event notifies.
        /// </summary>
        private int _march_event;

        [ProtoMember(3, IsRequired = true, Name = @"march_event", DataFormat = DataFormat.TwosComplement)]
        public int march_event
        {
            get { return _march_event; }
            set { _march_event = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
