/*
 * Pairs one optional Mass_Base_Info with the repeated MarchInfo entries of the marches that joined
 * it, as protobuf-net fields 1 and 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// A group attack with the marches that joined it.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Mass_Info")]
    public class Mass_Info : IExtensible
    {
        private Mass_Base_Info _mass_info;
        [ProtoMember(1, IsRequired = false, Name = @"mass_info", DataFormat = DataFormat.Default)]
        public Mass_Base_Info mass_info
        {
            get { return _mass_info; }
            set { _mass_info = value; }
        }

        /// <summary>
        /// march_info is read-only and never null. protobuf-net fills it on read, so callers add to
        /// it rather than assign it.
        /// </summary>
        private readonly List<MarchInfo> _march_info = new List<MarchInfo>();
        [ProtoMember(2, Name = @"march_info", DataFormat = DataFormat.Default)]
        public List<MarchInfo> march_info
        {
            get { return _march_info; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
