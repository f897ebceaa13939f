/*
 * Protobuf-net message of three required unsigned values, hero id, equip id and a position, at
 * tags 1 to 3.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_put_on_equip_request")]
    public class c2s_put_on_equip_request : IExtensible
    {
        private uint _heroid;

        [ProtoMember(1, IsRequired = true, Name = @"heroid", DataFormat = DataFormat.TwosComplement)]
        public uint heroid
        {
            get { return _heroid; }
            set { _heroid = value; }
        }

        private uint _equipid;

        [ProtoMember(2, IsRequired = true, Name = @"equipid", DataFormat = DataFormat.TwosComplement)]
        public uint equipid
        {
            get { return _equipid; }
            set { _equipid = value; }
        }

        /// <summary>
        /// The position is just an unsigned number here. This class does not check its range, so
        /// any value from 0 to 4294967295 is accepted and sent.
        /// </summary>
        private uint _pos;

        [ProtoMember(3, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
        public uint pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
