/*
 * Packs three required signed integers, kingdom, gird_x and gird_y, into a protobuf-net message,
 * each as a varint under the keys 0x08, 0x10 and 0x18.
 */
using System;
using ProtoBuf;
namespace proto
{
    namespace new_message
    {
        [Serializable, ProtoContract(Name = @"LocalInfo")]
        public class LocalInfo : IExtensible
        {
            private int _kingdom;
            private int _gird_x;
            private int _gird_y;
            public LocalInfo() {}
            
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                => null;
        
            [ProtoMember(1, IsRequired = true, Name=@"kingdom", DataFormat = DataFormat.TwosComplement)]
            public int kingdom
            {
                get { return _kingdom; }
                set { _kingdom = value; }
            }
            /// <summary>
            /// A negative coordinate is accepted but, under TwosComplement, encodes as ten bytes;
            /// for instance, a gird_x of -1 becomes the key 0x10 followed by ten varint bytes.
            /// </summary>
            [ProtoMember(2, IsRequired = true, Name=@"gird_x", DataFormat = DataFormat.TwosComplement)]
            public int gird_x
            {
                get { return _gird_x; }
                set { _gird_x = value; }
            }
            [ProtoMember(3, IsRequired = true, Name=@"gird_y", DataFormat = DataFormat.TwosComplement)]
            public int gird_y
            {
                get { return _gird_y; }
                set { _gird_y = value; }
            }
        }
    
    }
}
