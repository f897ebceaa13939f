/*
 * Answers with a required castle_id at tag 1 and a repeated MagicRecordInfo list at tag 2.
 * castle_id always appears on the wire, even as 0, while an empty record_list writes no bytes.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The magic record of a castle.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_Get_Magic_Record_Response")]
    public class s2c_Get_Magic_Record_Response : IExtensible
    {
        private uint _castle_id;

        [ProtoMember(1, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint castle_id
        {
            get { return _castle_id; }
            set { _castle_id = value; }
        }

        /// <summary>
        /// Read-only and initialized here, so code can iterate record_list without a null check,
        /// even when tag 2 was absent.
        /// </summary>
        private readonly List<MagicRecordInfo> _record_list = new List<MagicRecordInfo>();

        [ProtoMember(2, Name = @"record_list", DataFormat = DataFormat.Default)]
        public List<MagicRecordInfo> record_list
        {
            get { return _record_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
