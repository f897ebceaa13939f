/*
 * Carries seven required apply_ values as a protobuf-net message: an unsigned 64-bit id, a name,
 * an icon, a sign string, a power, a long kill count and a time value. Every member is written on
 * each serialize, even at zero, and the two strings have no initializer and start as null.
 */
using System;
using ProtoBuf;
namespace proto
{
    namespace new_message
    {
        [Serializable, ProtoContract(Name = @"league_apply_info")]
        public class league_apply_info : IExtensible
        {
            private ulong _apply_id;
            private string _apply_name;
            private int _apply_icon;
            private string _apply_sign;
            /// <summary>
            /// apply_power is a 32-bit int while apply_killnum is 64-bit, so the two have different
            /// ranges on the receiving side.
            /// </summary>
            private int _apply_power;
            /// <summary>
            /// A long with TwosComplement means a kill count of 300 encodes as 30 AC 02, which is
            /// the key followed by a two-byte varint.
            /// </summary>
            private long _apply_killnum;
            private int _apply_time;
            public league_apply_info() {}
            
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                => null;
        
            [ProtoMember(1, IsRequired = true, Name=@"apply_id", DataFormat = DataFormat.TwosComplement)]
            public ulong apply_id
            {
                get { return _apply_id; }
                set { _apply_id = value; }
            }
            [ProtoMember(2, IsRequired = true, Name=@"apply_name", DataFormat = DataFormat.Default)]
            public string apply_name
            {
                get { return _apply_name; }
                set { _apply_name = value; }
            }
            [ProtoMember(3, IsRequired = true, Name=@"apply_icon", DataFormat = DataFormat.TwosComplement)]
            public int apply_icon
            {
                get { return _apply_icon; }
                set { _apply_icon = value; }
            }
            [ProtoMember(4, IsRequired = true, Name=@"apply_sign", DataFormat = DataFormat.Default)]
            public string apply_sign
            {
                get { return _apply_sign; }
                set { _apply_sign = value; }
            }
            [ProtoMember(5, IsRequired = true, Name=@"apply_power", DataFormat = DataFormat.TwosComplement)]
            public int apply_power
            {
                get { return _apply_power; }
                set { _apply_power = value; }
            }
            [ProtoMember(6, IsRequired = true, Name=@"apply_killnum", DataFormat = DataFormat.TwosComplement)]
            public long apply_killnum
            {
                get { return _apply_killnum; }
                set { _apply_killnum = value; }
            }
            /// <summary>
            /// apply_time is a 32-bit signed varint; a value near 2^31 - 1 takes five bytes.
            /// </summary>
            [ProtoMember(7, IsRequired = true, Name=@"apply_time", DataFormat = DataFormat.TwosComplement)]
            public int apply_time
            {
                get { return _apply_time; }
                set { _apply_time = value; }
            }
        }
    
    }
}
