/*
 * Holds four required signed counters for one army config id as a protobuf-net message. Nothing in
 * this code ties the counts to one another, so any relation between them must be checked by the
 * caller.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"army_num_info")]
    public class army_num_info : IExtensible
    {
        /// <summary>
        /// A config_id of 150 encodes as 0x08 0x96 0x01: the key byte for tag 1, then 150 split
        /// into 7-bit groups, low group first with its continuation bit set.
        /// </summary>
        private int _config_id;

        [ProtoMember(1, IsRequired = true, Name = @"config_id", DataFormat = DataFormat.TwosComplement)]
        public int config_id
        {
            get { return _config_id; }
            set { _config_id = value; }
        }

        private int _normal_count;

        [ProtoMember(2, IsRequired = true, Name = @"normal_count", DataFormat = DataFormat.TwosComplement)]
        public int normal_count
        {
            get { return _normal_count; }
            set { _normal_count = value; }
        }

        private int _all_count;

        [ProtoMember(3, IsRequired = true, Name = @"all_count", DataFormat = DataFormat.TwosComplement)]
        public int all_count
        {
            get { return _all_count; }
            set { _all_count = value; }
        }

        private int _hurt_count;

        [ProtoMember(4, IsRequired = true, Name = @"hurt_count", DataFormat = DataFormat.TwosComplement)]
        public int hurt_count
        {
            get { return _hurt_count; }
            set { _hurt_count = value; }
        }

        /// <summary>
        /// There is no extension store, so unknown tags in an incoming message are dropped.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
