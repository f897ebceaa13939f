/*
 * Combines two optional nested messages into one protobuf-net contract: carry_info at tag 1 and
 * base_info at tag 2. Either one may be null, and a null member is left out when the message is
 * written.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"relic_detail_info")]
    public class relic_detail_info : IExtensible
    {
        /// <summary>
        /// Starts null and stays null after a read unless tag 1 was in the input, so callers test
        /// it before use.
        /// </summary>
        private relic_carry_info _carry_info;

        [ProtoMember(1, IsRequired = false, Name = @"carry_info", DataFormat = DataFormat.Default)]
        public relic_carry_info carry_info
        {
            get { return _carry_info; }
            set { _carry_info = value; }
        }

        private RelicInfo _base_info;

        [ProtoMember(2, IsRequired = false, Name = @"base_info", DataFormat = DataFormat.Default)]
        public RelicInfo base_info
        {
            get { return _base_info; }
            set { _base_info = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
