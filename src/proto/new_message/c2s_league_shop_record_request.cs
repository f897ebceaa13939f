/*
 * Selects records by a single signed shop type under tag 1.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_league_shop_record_request")]
    public class c2s_league_shop_record_request : IExtensible
    {
        /// <summary>
        /// The shop type has no allowed values defined in this class, and it is written even when
        /// 0.
        /// </summary>
        private int _shop_type;

        [ProtoMember(1, IsRequired = true, Name = @"shop_type", DataFormat = DataFormat.TwosComplement)]
        public int shop_type
        {
            get { return _shop_type; }
            set { _shop_type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
