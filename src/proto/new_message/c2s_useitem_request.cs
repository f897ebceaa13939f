/*
 * Carries an item id, a use count and a free-form text parameter under tags 1 to 3, all required
 * and written by protobuf-net on every send.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"c2s_useitem_request")]
    public class c2s_useitem_request : IExtensible
    {
        private uint _item_id;

        [ProtoMember(1, IsRequired = true, Name = @"item_id", DataFormat = DataFormat.TwosComplement)]
        public uint item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }

        private int _usenum;

        [ProtoMember(2, IsRequired = true, Name = @"usenum", DataFormat = DataFormat.TwosComplement)]
        public int usenum
        {
            get { return _usenum; }
            set { _usenum = value; }
        }

        /// <summary>
        /// Starts empty, so a message built without a parameter still sends key 0x1A with a zero
        /// length.
        /// </summary>
        private string _param = "";

        [ProtoMember(3, IsRequired = true, Name = @"param", DataFormat = DataFormat.Default)]
        public string param
        {
            get { return _param; }
            set { _param = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
