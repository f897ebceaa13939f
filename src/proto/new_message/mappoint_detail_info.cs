/*
 * Protocol buffer holder for the details of one map point, carrying up to four nested messages
 * under tags 1 to 4. Every member is optional, so a null one is left out when written and stays
 * null when read back.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"mappoint_detail_info")]
    public class mappoint_detail_info : IExtensible
    {
        private res_detail_info _resDetail;

        /// <summary>
        /// DataFormat.Default writes each nested object as a length-prefixed embedded message, so
        /// that type's own contract decodes its fields.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"resDetail", DataFormat = DataFormat.Default)]
        public res_detail_info resDetail
        {
            get { return _resDetail; }
            set { _resDetail = value; }
        }

        private tribe_detail_info _tribeDetail;

        [ProtoMember(2, IsRequired = false, Name = @"tribeDetail", DataFormat = DataFormat.Default)]
        public tribe_detail_info tribeDetail
        {
            get { return _tribeDetail; }
            set { _tribeDetail = value; }
        }

        private MonsterInfo _monsterDetail;

        [ProtoMember(3, IsRequired = false, Name = @"monsterDetail", DataFormat = DataFormat.Default)]
        public MonsterInfo monsterDetail
        {
            get { return _monsterDetail; }
            set { _monsterDetail = value; }
        }

        private relic_detail_info _relicDetail;

        [ProtoMember(4, IsRequired = false, Name = @"relicDetail", DataFormat = DataFormat.Default)]
        public relic_detail_info relicDetail
        {
            get { return _relicDetail; }
            set { _relicDetail = value; }
        }

        /// <summary>
        /// Returning null keeps no extension data, so tags other than 1 to 4 have nowhere to be
        /// stored.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
