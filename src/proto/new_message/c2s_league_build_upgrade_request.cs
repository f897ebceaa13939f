/*
 * Carries one unsigned type value as required varint field 1, with no alliance id.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_league_build_upgrade_request")]
    public class c2s_league_build_upgrade_request : IExtensible
    {
        /// <summary>
        /// Zero is still written, because the field is required.
        /// </summary>
        private uint _type;

        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
