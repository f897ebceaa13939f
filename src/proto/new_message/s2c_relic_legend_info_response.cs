/*
 * Wraps one repeated field, leaged_list, made of LegendInfo sub-messages under field 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_relic_legend_info_response")]
    public class s2c_relic_legend_info_response : IExtensible
    {
        /// <summary>
        /// Starts empty and is never null; an empty list serializes to zero bytes, so an all-empty
        /// reply is an empty message.
        /// </summary>
        private readonly List<LegendInfo> _leaged_list = new List<LegendInfo>();

        [ProtoMember(1, Name = @"leaged_list", DataFormat = DataFormat.Default)]
        public List<LegendInfo> leaged_list
        {
            get { return _leaged_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
