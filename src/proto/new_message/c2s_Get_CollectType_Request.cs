/*
 * Sends one required string field as a protobuf-net message. The field starts empty, so a request
 * left untouched still carries tag 1 with length 0.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for the map bookmarks.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_Get_CollectType_Request")]
    public class c2s_Get_CollectType_Request : IExtensible
    {
        private string _reverse = "";

        [ProtoMember(1, IsRequired = true, Name = @"reverse", DataFormat = DataFormat.Default)]
        public string reverse
        {
            get { return _reverse; }
            set { _reverse = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
