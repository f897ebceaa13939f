/*
 * Records one purchase entry for protobuf-net with a required buy_time, item_id and item_count,
 * and two optional fields, name and members. protobuf-net writes fields in ascending tag order,
 * not in declaration order, so name (tag 2) goes between buy_time and item_id on the wire.
 */
using System.ComponentModel;
using System;
using ProtoBuf;
namespace proto
{
    namespace new_message
    {
        [Serializable, ProtoContract(Name = @"ShopRecord")]
        public class ShopRecord : IExtensible
        {
            private int _buy_time;
            private uint _item_id;
            private uint _item_count;
            private uint _members;
            /// <summary>
            /// Starts as the empty string to match the DefaultValue on name, so a record decoded
            /// without tag 2 yields an empty string, not null.
            /// </summary>
            private string _name = "";
            public ShopRecord() {}
            
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                => null;
        
            [ProtoMember(1, IsRequired = true, Name=@"buy_time", DataFormat = DataFormat.TwosComplement)]
            public int buy_time
            {
                get { return _buy_time; }
                set { _buy_time = value; }
            }
    
            [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [DefaultValue("")]
            public string name
            {
                get { return _name; }
                set { _name = value; }
            }
            [ProtoMember(3, IsRequired = true, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
            public uint item_id
            {
                get { return _item_id; }
                set { _item_id = value; }
            }
            [ProtoMember(4, IsRequired = true, Name=@"item_count", DataFormat = DataFormat.TwosComplement)]
            public uint item_count
            {
                get { return _item_count; }
                set { _item_count = value; }
            }
    
            /// <summary>
            /// DefaultValue(default(uint)) is 0 typed as uint, so a members value of 0 is omitted
            /// on write and reads back as 0 when absent.
            /// </summary>
            [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"members", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [DefaultValue(default(uint))]
            public uint members
            {
                get { return _members; }
                set { _members = value; }
            }
        }
    
    }
}
