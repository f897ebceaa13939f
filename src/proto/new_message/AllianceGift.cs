/*
 * Describes one gift entry as a protobuf-net message: four scalar values that are always
 * serialized, plus a repeated item_list of Reward_Item_Data entries.
 */
using System.Collections.Generic;
using System;
using ProtoBuf;
namespace proto
{
    namespace new_message
    {
        [Serializable, ProtoContract(Name = @"AllianceGift")]
        public class AllianceGift : IExtensible
        {
            /// <summary>
            /// A long with TwosComplement means a negative this_id is encoded as a ten-byte varint,
            /// while small positive ids take one or two bytes.
            /// </summary>
            private long _this_id;
            private uint _gift_id;
            private int _receive_time;
            private int _gift_state;
            /// <summary>
            /// The list is created once and never replaced; protobuf-net fills it by adding each
            /// tag 5 entry, so deserializing into an existing instance appends to whatever it
            /// already holds.
            /// </summary>
            private readonly List<proto.new_message.Reward_Item_Data> _item_list = new List<proto.new_message.Reward_Item_Data>();
            public AllianceGift() {}
            
            /// <summary>
            /// Returning null gives protobuf-net no place to keep unknown fields, so tags this
            /// class does not declare are dropped when decoding.
            /// </summary>
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                => null;
        
            [ProtoMember(1, IsRequired = true, Name=@"this_id", DataFormat = DataFormat.TwosComplement)]
            public long this_id
            {
                get { return _this_id; }
                set { _this_id = value; }
            }
            [ProtoMember(2, IsRequired = true, Name=@"gift_id", DataFormat = DataFormat.TwosComplement)]
            public uint gift_id
            {
                get { return _gift_id; }
                set { _gift_id = value; }
            }
            [ProtoMember(3, IsRequired = true, Name=@"receive_time", DataFormat = DataFormat.TwosComplement)]
            public int receive_time
            {
                get { return _receive_time; }
                set { _receive_time = value; }
            }
            [ProtoMember(4, IsRequired = true, Name=@"gift_state", DataFormat = DataFormat.TwosComplement)]
            public int gift_state
            {
                get { return _gift_state; }
                set { _gift_state = value; }
            }
            /// <summary>
            /// There is no setter: callers change the contents through the returned list, and an
            /// empty list writes nothing for tag 5.
            /// </summary>
            [ProtoMember(5, Name=@"item_list", DataFormat = DataFormat.Default)]
            public List<proto.new_message.Reward_Item_Data> item_list
            {
                get { return _item_list; }
            }
        }
    
    }
}
