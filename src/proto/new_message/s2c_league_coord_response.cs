/*
 * Server answer holding a status code and the alliance's map positions, which protobuf-net maps to
 * fields 1 and 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The map positions of a league.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_league_coord_response")]
    public class s2c_league_coord_response : IExtensible
    {
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// The list is created once and is readonly, so coord_list is never null. protobuf-net
        /// fills it through the getter and leaves it empty when no entries arrive.
        /// </summary>
        private readonly List<league_coord_info> _coord_list = new List<league_coord_info>();

        [ProtoMember(2, Name = @"coord_list", DataFormat = DataFormat.Default)]
        public List<league_coord_info> coord_list
        {
            get { return _coord_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
