/*
 * Sends a castle id and a race config id together as two required protobuf-net fields, and the
 * properties do no checking.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Changes the race of a castle.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_castle_change_race_request")]
    public class c2s_castle_change_race_request : IExtensible
    {
        private uint _castle_id;

        [ProtoMember(1, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint castle_id
        {
            get { return _castle_id; }
            set { _castle_id = value; }
        }

        private int _race_config_id;

        /// <summary>
        /// race_config_id is a signed int, so TwosComplement turns any negative id into a ten-byte
        /// varint, while ids up to 127 fit in one byte.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"race_config_id", DataFormat = DataFormat.TwosComplement)]
        public int race_config_id
        {
            get { return _race_config_id; }
            set { _race_config_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
