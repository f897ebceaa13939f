/*
 * Names an alliance and lists attribute ids, in required varint field 1 and repeated int field 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_league_attr_request")]
    public class c2s_league_attr_request : IExtensible
    {
        private uint _league_id;

        [ProtoMember(1, IsRequired = true, Name = @"league_id", DataFormat = DataFormat.TwosComplement)]
        public uint league_id
        {
            get { return _league_id; }
            set { _league_id = value; }
        }

        /// <summary>
        /// Readonly list filled by the caller. Each id is its own unpacked tag-2 entry, and an
        /// empty list writes nothing.
        /// </summary>
        private readonly List<int> _attr = new List<int>();

        [ProtoMember(2, Name = @"attr", DataFormat = DataFormat.TwosComplement)]
        public List<int> attr
        {
            get { return _attr; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
