/*
 * Carries a city_id and two repeated lists of RelicPosInfo: pos_list at tag 2 and disapper_list at
 * tag 3. Both lists use one element type, so only the tag tells a decoder which list an entry
 * belongs to.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The relics placed for worship in a city; also sent to set them.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_get_city_relic_worship_response")]
    public class s2c_get_city_relic_worship_response : IExtensible
    {
        private uint _city_id;

        [ProtoMember(1, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        private readonly List<RelicPosInfo> _pos_list = new List<RelicPosInfo>();

        [ProtoMember(2, Name = @"pos_list", DataFormat = DataFormat.Default)]
        public List<RelicPosInfo> pos_list
        {
            get { return _pos_list; }
        }

        /// <summary>
        /// Readonly like pos_list; an entry decoded under tag 3 lands here and never in pos_list.
        /// </summary>
        private readonly List<RelicPosInfo> _disapper_list = new List<RelicPosInfo>();

        [ProtoMember(3, Name = @"disapper_list", DataFormat = DataFormat.Default)]
        public List<RelicPosInfo> disapper_list
        {
            get { return _disapper_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
