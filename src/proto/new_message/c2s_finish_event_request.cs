/*
 * Sends one signed event attribute id as a required field under tag 1. A negative id would still
 * be sent, as a ten-byte varint.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Marks an event attribute as seen.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_finish_event_request")]
    public class c2s_finish_event_request : IExtensible
    {
        private int _eventAttrID;

        [ProtoMember(1, IsRequired = true, Name = @"eventAttrID", DataFormat = DataFormat.TwosComplement)]
        public int eventAttrID
        {
            get { return _eventAttrID; }
            set { _eventAttrID = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
