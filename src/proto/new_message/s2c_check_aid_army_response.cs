/*
 * Carries a reply with a signed error_id, a signed left_cap and a nested LocalInfo message, each
 * required and under tags 1 to 3.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Room left for aid troops and the place of the castle.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_check_aid_army_response")]
    public class s2c_check_aid_army_response : IExtensible
    {
        private int _error_id;

        [ProtoMember(1, IsRequired = true, Name = @"error_id", DataFormat = DataFormat.TwosComplement)]
        public int error_id
        {
            get { return _error_id; }
            set { _error_id = value; }
        }

        /// <summary>
        /// Signed, so left_cap can hold a value below zero, which an unsigned field could not
        /// carry.
        /// </summary>
        private int _left_cap;

        [ProtoMember(2, IsRequired = true, Name = @"left_cap", DataFormat = DataFormat.TwosComplement)]
        public int left_cap
        {
            get { return _left_cap; }
            set { _left_cap = value; }
        }

        /// <summary>
        /// Null on a new instance until it is assigned or decoded from its length-prefixed tag-3
        /// field.
        /// </summary>
        private LocalInfo _local;

        [ProtoMember(3, IsRequired = true, Name = @"local", DataFormat = DataFormat.Default)]
        public LocalInfo local
        {
            get { return _local; }
            set { _local = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
