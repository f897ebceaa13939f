/*
 * Protobuf-net message whose only content is a log record type, serialized as field 1.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_log_list_request")]
    public class c2s_log_list_request : IExtensible
    {
        private LogRecordType _log_type;

        /// <summary>
        /// IsRequired makes the type go out even at its zero value, written as a varint of its
        /// numeric value.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"log_type", DataFormat = DataFormat.TwosComplement)]
        public LogRecordType log_type
        {
            get { return _log_type; }
            set { _log_type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
