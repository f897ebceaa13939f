/*
 * Identifies a hero and an equipment slot position, both required unsigned varints under tags 1
 * and 2 that protobuf-net writes even when they are zero.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_take_off_equip_request")]
    public class c2s_take_off_equip_request : IExtensible
    {
        private uint _heroid;

        [ProtoMember(1, IsRequired = true, Name = @"heroid", DataFormat = DataFormat.TwosComplement)]
        public uint heroid
        {
            get { return _heroid; }
            set { _heroid = value; }
        }

        /// <summary>
        /// pos 0 still goes out as key 0x10 plus the byte 0x00.
        /// </summary>
        private uint _pos;

        [ProtoMember(2, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
        public uint pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
