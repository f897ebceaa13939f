/*
 * Sends a refreshed set of LeagueTechnology entries in sys_tech, together with an error_code.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_refulsh_league_system_tech_response")]
    public class s2c_refulsh_league_system_tech_response : IExtensible
    {
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// There is no setter, so protobuf-net fills this same list through the getter;
        /// deserializing into an instance that already holds entries adds to them rather than
        /// replacing them.
        /// </summary>
        private readonly List<LeagueTechnology> _sys_tech = new List<LeagueTechnology>();

        [ProtoMember(2, Name = @"sys_tech", DataFormat = DataFormat.Default)]
        public List<LeagueTechnology> sys_tech
        {
            get { return _sys_tech; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
