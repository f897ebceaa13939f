/*
 * Protobuf-net message with a single required unsigned story id at tag 1.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Saves the story state: 1 running, 2 ended.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_save_story_request")]
    public class c2s_save_story_request : IExtensible
    {
        /// <summary>
        /// Written as an unsigned varint, so ids up to 127 take one byte and larger ones take more.
        /// </summary>
        private uint _story_id;

        [ProtoMember(1, IsRequired = true, Name = @"story_id", DataFormat = DataFormat.TwosComplement)]
        public uint story_id
        {
            get { return _story_id; }
            set { _story_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
