/*
 * Sends a single required city id as a protobuf-net message. Because IsRequired forces output, a
 * city_id of 0 still produces the two bytes 0x08 0x00.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Rebuilds a castle.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_castle_rebuild_request")]
    public class c2s_castle_rebuild_request : IExtensible
    {
        private uint _city_id;

        [ProtoMember(1, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
