/*
 * Wraps the repeated PointInfo entries of one map view as protobuf-net field 1, so a whole view
 * travels as one message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The points of one map view.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ManyPointInfo")]
    public class ManyPointInfo : IExtensible
    {
        /// <summary>
        /// The list is created with the object and has no setter, so it is never null. An empty
        /// list puts nothing on the wire.
        /// </summary>
        private readonly List<PointInfo> _map_info = new List<PointInfo>();
        [ProtoMember(1, Name = @"map_info", DataFormat = DataFormat.Default)]
        public List<PointInfo> map_info
        {
            get { return _map_info; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
