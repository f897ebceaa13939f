/*
 * Picks a city and a building, then lists attribute ids in two repeated int fields, 3 and 4. The
 * ids in each list keep their order on the wire.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for city and building attributes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_get_city_build_attribute_request")]
    public class c2s_get_city_build_attribute_request : IExtensible
    {
        private uint _city_id;

        [ProtoMember(1, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        /// <summary>
        /// Required, so a build id of 0 is still written rather than dropped.
        /// </summary>
        private uint _build_id;

        [ProtoMember(2, IsRequired = true, Name = @"build_id", DataFormat = DataFormat.TwosComplement)]
        public uint build_id
        {
            get { return _build_id; }
            set { _build_id = value; }
        }

        /// <summary>
        /// Not packed, so each element is written as its own tag-3 entry; a list of three ints adds
        /// three key bytes.
        /// </summary>
        private readonly List<int> _attr_total = new List<int>();

        [ProtoMember(3, Name = @"attr_total", DataFormat = DataFormat.TwosComplement)]
        public List<int> attr_total
        {
            get { return _attr_total; }
        }

        /// <summary>
        /// Same rules as attr_total, under tag 4; either list may be sent empty.
        /// </summary>
        private readonly List<int> _attr_single = new List<int>();

        [ProtoMember(4, Name = @"attr_single", DataFormat = DataFormat.TwosComplement)]
        public List<int> attr_single
        {
            get { return _attr_single; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
