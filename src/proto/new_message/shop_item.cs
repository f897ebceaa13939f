/*
 * Pairs an unsigned item_id with a signed item_count as a minimal protobuf-net message, with both
 * fields required and written as varints.
 */
using System;
using ProtoBuf;
namespace proto
{
    namespace new_message
    {
        [Serializable, ProtoContract(Name = @"shop_item")]
        public class shop_item : IExtensible
        {
            private uint _item_id;
            private int _item_count;
            public shop_item() {}
            
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                => null;
        
            [ProtoMember(1, IsRequired = true, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
            public uint item_id
            {
                get { return _item_id; }
                set { _item_id = value; }
            }
            /// <summary>
            /// item_count is signed, unlike item_id; a count of -1 encodes as ten bytes after the
            /// key 0x10.
            /// </summary>
            [ProtoMember(2, IsRequired = true, Name=@"item_count", DataFormat = DataFormat.TwosComplement)]
            public int item_count
            {
                get { return _item_count; }
                set { _item_count = value; }
            }
        }
    
    }
}
