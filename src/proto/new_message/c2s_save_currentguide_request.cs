/*
 * Protobuf-net message holding one required unsigned value, currentcompleteid, at tag 1.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_save_currentguide_request")]
    public class c2s_save_currentguide_request : IExtensible
    {
        /// <summary>
        /// Sent even when 0, so the receiver gets an explicit 0 rather than a missing field.
        /// </summary>
        private uint _currentcompleteid;

        [ProtoMember(1, IsRequired = true, Name = @"currentcompleteid", DataFormat = DataFormat.TwosComplement)]
        public uint currentcompleteid
        {
            get { return _currentcompleteid; }
            set { _currentcompleteid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
