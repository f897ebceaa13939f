/*
 * Protobuf-net contract for a response with a required unsigned error_code and an optional
 * embedded LeagueTechnology.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_upgrade_league_tech_response")]
    public class s2c_upgrade_league_tech_response : IExtensible
    {
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// Stays null unless field 2 is present in the received bytes. A null value is skipped when
        /// writing.
        /// </summary>
        private LeagueTechnology _tech_info;

        [ProtoMember(2, IsRequired = false, Name = @"tech_info", DataFormat = DataFormat.Default)]
        public LeagueTechnology tech_info
        {
            get { return _tech_info; }
            set { _tech_info = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
