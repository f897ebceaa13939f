/*
 * Protobuf-net notify with a single required ManyPointInfo at tag 1, laid out the same as
 * s2c_marching_disappear_notify.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Map objects that have appeared.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_new_mapobj_notify")]
    public class s2c_new_mapobj_notify : IExtensible
    {
        /// <summary>
        /// Because the two types share this layout, the bytes alone cannot tell which of the two
        /// was sent.
        /// </summary>
        private ManyPointInfo _map_info;

        [ProtoMember(1, IsRequired = true, Name = @"map_info", DataFormat = DataFormat.Default)]
        public ManyPointInfo map_info
        {
            get { return _map_info; }
            set { _map_info = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
