/*
 * Names the box to open by a signed type code and an unsigned box id. Both are required
 * protobuf-net varints, written even when they are 0.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Opens a timed reward box of one BoxType.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_Open_Magic_Box_Request")]
    public class c2s_Open_Magic_Box_Request : IExtensible
    {
        private int _type;
        /// <summary>
        /// type is an int, so a negative code goes out after key 0x08 as a ten-byte varint.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private uint _box_Id;
        [ProtoMember(2, IsRequired = true, Name = @"box_Id", DataFormat = DataFormat.TwosComplement)]
        public uint box_Id
        {
            get { return _box_Id; }
            set { _box_Id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
