/*
 * Names one tech as a league's target: league id and tech id are required unsigned varints under
 * tags 1 and 2, written by protobuf-net even when they are zero.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_set_league_target_tech_request")]
    public class c2s_set_league_target_tech_request : IExtensible
    {
        private uint _league_id;

        [ProtoMember(1, IsRequired = true, Name = @"league_id", DataFormat = DataFormat.TwosComplement)]
        public uint league_id
        {
            get { return _league_id; }
            set { _league_id = value; }
        }

        /// <summary>
        /// A tech_id of 200 encodes as key 0x10 followed by 0xC8 0x01.
        /// </summary>
        private uint _tech_id;

        [ProtoMember(2, IsRequired = true, Name = @"tech_id", DataFormat = DataFormat.TwosComplement)]
        public uint tech_id
        {
            get { return _tech_id; }
            set { _tech_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
