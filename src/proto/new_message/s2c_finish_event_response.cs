/*
 * Answers a finish-event request with an unsigned error_code and the signed eventAttrID, both
 * required.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Result of marking an event attribute as seen.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_finish_event_response")]
    public class s2c_finish_event_response : IExtensible
    {
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// Signed int at tag 2 written as a TwosComplement varint; a negative id would take ten
        /// bytes, while ids 0 to 127 take one.
        /// </summary>
        private int _eventAttrID;

        [ProtoMember(2, IsRequired = true, Name = @"eventAttrID", DataFormat = DataFormat.TwosComplement)]
        public int eventAttrID
        {
            get { return _eventAttrID; }
            set { _eventAttrID = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
