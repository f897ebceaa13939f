using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// A gift package on sale (a gold_package row) and the seconds it stays on sale.
    /// </summary>
    [Serializable, ProtoContract(Name = @"gift_bag_info")]
    public class gift_bag_info : IExtensible
    {
        private uint _id;
        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }

        private int _left_time;
        [ProtoMember(2, IsRequired = true, Name = @"left_time", DataFormat = DataFormat.TwosComplement)]
        public int left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
