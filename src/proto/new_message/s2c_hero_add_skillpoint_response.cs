/*
 * Reply message for protobuf-net holding only a signed error id at field 1, written even when zero
 * since it is required; the reply carries no other result data.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Result of adding a point to a hero skill.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_hero_add_skillpoint_response")]
    public class s2c_hero_add_skillpoint_response : IExtensible
    {
        private int _error_id;

        [ProtoMember(1, IsRequired = true, Name = @"error_id", DataFormat = DataFormat.TwosComplement)]
        public int error_id
        {
            get { return _error_id; }
            set { _error_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
