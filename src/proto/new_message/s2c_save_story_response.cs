/*
 * Returns one signed error_id after a story save.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Result of saving the story state.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_save_story_response")]
    public class s2c_save_story_response : IExtensible
    {
        private int _error_id;

        /// <summary>
        /// Always written because it is required, so a reply with the value 0 is the two bytes 08
        /// 00 rather than an empty message.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"error_id", DataFormat = DataFormat.TwosComplement)]
        public int error_id
        {
            get { return _error_id; }
            set { _error_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
