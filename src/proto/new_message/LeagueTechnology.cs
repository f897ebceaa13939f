/*
 * Holds six signed integers as a protobuf-net message; the first five are required and always
 * written, while reward_item is optional with a default of 0. All use TwosComplement varints, so
 * each non-negative value under 128 costs one byte after its one-byte key.
 */
using System.ComponentModel;
using System;
using ProtoBuf;
namespace proto
{
    namespace new_message
    {
        [Serializable, ProtoContract(Name = @"LeagueTechnology")]
        public class LeagueTechnology : IExtensible
        {
            private int _tech_type;
            private int _tech_id;
            private int _tech_level;
            private int _tech_point;
            private int _tech_status;
            /// <summary>
            /// Starts at 0, matching the DefaultValue below, so a message that omits tag 6 and one
            /// that carries 0 yield the same object state.
            /// </summary>
            private int _reward_item;
            public LeagueTechnology() {}
            
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                => null;
        
            /// <summary>
            /// IsRequired keeps tech_type on the wire even at 0, so a value of 0 still costs two
            /// bytes, 08 00.
            /// </summary>
            [ProtoMember(1, IsRequired = true, Name=@"tech_type", DataFormat = DataFormat.TwosComplement)]
            public int tech_type
            {
                get { return _tech_type; }
                set { _tech_type = value; }
            }
            [ProtoMember(2, IsRequired = true, Name=@"tech_id", DataFormat = DataFormat.TwosComplement)]
            public int tech_id
            {
                get { return _tech_id; }
                set { _tech_id = value; }
            }
            [ProtoMember(3, IsRequired = true, Name=@"tech_level", DataFormat = DataFormat.TwosComplement)]
            public int tech_level
            {
                get { return _tech_level; }
                set { _tech_level = value; }
            }
            [ProtoMember(4, IsRequired = true, Name=@"tech_point", DataFormat = DataFormat.TwosComplement)]
            public int tech_point
            {
                get { return _tech_point; }
                set { _tech_point = value; }
            }
            [ProtoMember(5, IsRequired = true, Name=@"tech_status", DataFormat = DataFormat.TwosComplement)]
            public int tech_status
            {
                get { return _tech_status; }
                set { _tech_status = value; }
            }
            /// <summary>
            /// Because 0 equals the declared default, protobuf-net leaves reward_item off the wire
            /// when it is 0; any other value, including a negative one, is written after the key
            /// 0x30.
            /// </summary>
            [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"reward_item", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [DefaultValue(0)]
            public int reward_item
            {
                get { return _reward_item; }
                set { _reward_item = value; }
            }
        }
    
    }
}
