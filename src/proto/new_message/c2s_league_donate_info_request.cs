/*
 * Bundles four required unsigned numbers into a protobuf-net message: a role id, a city id, a
 * target role id and a resource type. The serializer writes them as varints under tags 1 to 4, and
 * the class adds no checks of its own.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_league_donate_info_request")]
    public class c2s_league_donate_info_request : IExtensible
    {
        /// <summary>
        /// This role id is 64-bit, while the target role id below is declared 32-bit.
        /// </summary>
        private ulong _role_id;

        [ProtoMember(1, IsRequired = true, Name = @"role_id", DataFormat = DataFormat.TwosComplement)]
        public ulong role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }

        private uint _city_id;

        [ProtoMember(2, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        /// <summary>
        /// A uint, so it holds at most 4294967295, a narrower range than role_id.
        /// </summary>
        private uint _target_role_id;

        [ProtoMember(3, IsRequired = true, Name = @"target_role_id", DataFormat = DataFormat.TwosComplement)]
        public uint target_role_id
        {
            get { return _target_role_id; }
            set { _target_role_id = value; }
        }

        /// <summary>
        /// The resource type is a plain number, and this class accepts any uint value for it.
        /// </summary>
        private uint _resource_type;

        [ProtoMember(4, IsRequired = true, Name = @"resource_type", DataFormat = DataFormat.TwosComplement)]
        public uint resource_type
        {
            get { return _resource_type; }
            set { _resource_type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
