/*
 * Describes a magic release on a castle: the buff_id produced, a signed left_time, the castle_id
 * and a signed op_type, all four being required varints.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_self_release_magic_info_response")]
    public class s2c_self_release_magic_info_response : IExtensible
    {
        private uint _buff_id;

        [ProtoMember(1, IsRequired = true, Name = @"buff_id", DataFormat = DataFormat.TwosComplement)]
        public uint buff_id
        {
            get { return _buff_id; }
            set { _buff_id = value; }
        }

        private int _left_time;

        /// <summary>
        /// left_time is signed, so a negative value would be carried as it is, at ten varint bytes;
        /// nothing here clamps it to zero.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"left_time", DataFormat = DataFormat.TwosComplement)]
        public int left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }

        private uint _castle_id;

        [ProtoMember(3, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint castle_id
        {
            get { return _castle_id; }
            set { _castle_id = value; }
        }

        private int _op_type;

        /// <summary>
        /// op_type is a raw int rather than an enum, so any value decodes without a check.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"op_type", DataFormat = DataFormat.TwosComplement)]
        public int op_type
        {
            get { return _op_type; }
            set { _op_type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
