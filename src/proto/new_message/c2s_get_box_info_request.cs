using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Asks for the state of the timed reward boxes of one BoxType (All for every box).
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_get_box_info_request")]
    public class c2s_get_box_info_request : IExtensible
    {
        private int _type;
        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
