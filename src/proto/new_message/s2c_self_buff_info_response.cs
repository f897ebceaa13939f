/*
 * Returns the buff_info entries of one castle_id, together with an error_code and a signed
 * buff_type.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_self_buff_info_response")]
    public class s2c_self_buff_info_response : IExtensible
    {
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// Field 2 is repeated and carries no IsRequired flag; the readonly list is never null, and
        /// decoded buffs are appended to it.
        /// </summary>
        private readonly List<buff_info> _buff_info_list = new List<buff_info>();

        [ProtoMember(2, Name = @"buff_info_list", DataFormat = DataFormat.Default)]
        public List<buff_info> buff_info_list
        {
            get { return _buff_info_list; }
        }

        private uint _castle_id;

        /// <summary>
        /// castle_id is required and so is always sent, even as 0 with the bytes 18 00.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint castle_id
        {
            get { return _castle_id; }
            set { _castle_id = value; }
        }

        private int _buff_type;

        /// <summary>
        /// buff_type is a signed int, so a negative value is encoded as a ten-byte varint.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"buff_type", DataFormat = DataFormat.TwosComplement)]
        public int buff_type
        {
            get { return _buff_type; }
            set { _buff_type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
