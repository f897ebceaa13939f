/*
 * Returns a repeated C_Info field at tag 1 and nothing else. With no entries, the serialized
 * message is zero bytes long.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The map bookmarks.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_Get_CollectType_Response")]
    public class s2c_Get_CollectType_Response : IExtensible
    {
        /// <summary>
        /// Created once and exposed without a setter, so reading and writing code both fill this
        /// same instance.
        /// </summary>
        private readonly List<C_Info> _c_info = new List<C_Info>();

        [ProtoMember(1, Name = @"c_info", DataFormat = DataFormat.Default)]
        public List<C_Info> c_info
        {
            get { return _c_info; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
