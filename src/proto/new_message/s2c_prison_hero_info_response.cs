/*
 * Lists the PrisoHeroInfo entries for one castle_id, with castle_id as field 1 and each hero as a
 * repeated element of field 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The heroes held in the prison of a castle.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_prison_hero_info_response")]
    public class s2c_prison_hero_info_response : IExtensible
    {
        private uint _castle_id;

        [ProtoMember(1, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint castle_id
        {
            get { return _castle_id; }
            set { _castle_id = value; }
        }

        /// <summary>
        /// Readonly and created up front, so hero_list is never null; with no setter, protobuf-net
        /// adds decoded entries to this same list, and an empty list puts no bytes on the wire.
        /// </summary>
        private readonly List<PrisoHeroInfo> _hero_list = new List<PrisoHeroInfo>();

        [ProtoMember(2, Name = @"hero_list", DataFormat = DataFormat.Default)]
        public List<PrisoHeroInfo> hero_list
        {
            get { return _hero_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
