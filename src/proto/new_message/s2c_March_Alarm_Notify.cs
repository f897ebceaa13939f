/*
 * Bundles two required ids, castle_id and march_id, with a repeated OtherMarchInfo list at tag 3.
 * protobuf-net writes both ids every time and writes the list only when it has entries.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"s2c_March_Alarm_Notify")]
    public class s2c_March_Alarm_Notify : IExtensible
    {
        private uint _castle_id;

        [ProtoMember(1, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint castle_id
        {
            get { return _castle_id; }
            set { _castle_id = value; }
        }

        private uint _march_id;

        [ProtoMember(2, IsRequired = true, Name = @"march_id", DataFormat = DataFormat.TwosComplement)]
        public uint march_id
        {
            get { return _march_id; }
            set { _march_id = value; }
        }

        /// <summary>
        /// Built once and exposed without a setter, so it is never null and entries go in through
        /// Add.
        /// </summary>
        private readonly List<OtherMarchInfo> _march_info_list = new List<OtherMarchInfo>();

        [ProtoMember(3, Name = @"march_info_list", DataFormat = DataFormat.Default)]
        public List<OtherMarchInfo> march_info_list
        {
            get { return _march_info_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
