/*
 * Describes one league result as a protobuf-net message. An id, a name, a nested league_flag
 * value, a leader name, a tag and an unsigned 64-bit power are required, while member_num,
 * language and max_num are optional integers that default to 0. SearchLeagueList carries a
 * repeated list of these. Optional members are skipped on write when they equal 0, so a receiver
 * sees 0 either way.
 */
using System.ComponentModel;
using System;
using ProtoBuf;
namespace proto
{
    namespace new_message
    {
        [Serializable, ProtoContract(Name = @"SearchLeagueInfo")]
        public class SearchLeagueInfo : IExtensible
        {
            private uint _league_id;
            private string _league_name;
            /// <summary>
            /// This is explicitly null: until it is set or decoded from tag 3, league_flag holds no
            /// object, and reading through it on a fresh instance throws NullReferenceException.
            /// </summary>
            private proto.new_message.league_flag_info _league_flag = null;
            private string _leader_name;
            private string _league_tag;
            /// <summary>
            /// A ulong with TwosComplement is a plain varint; values above 2^63 still fit, taking
            /// ten bytes.
            /// </summary>
            private ulong _league_power;
            private int _member_num;
            private int _language;
            private int _max_num;
            public SearchLeagueInfo() {}
            
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                => null;
        
            [ProtoMember(1, IsRequired = true, Name=@"league_id", DataFormat = DataFormat.TwosComplement)]
            public uint league_id
            {
                get { return _league_id; }
                set { _league_id = value; }
            }
            [ProtoMember(2, IsRequired = true, Name=@"league_name", DataFormat = DataFormat.Default)]
            public string league_name
            {
                get { return _league_name; }
                set { _league_name = value; }
            }
            /// <summary>
            /// DataFormat.Default here writes the value as a nested length-delimited field under
            /// the key 0x1A.
            /// </summary>
            [ProtoMember(3, IsRequired = true, Name=@"league_flag", DataFormat = DataFormat.Default)]
            public league_flag_info league_flag
            {
                get { return _league_flag; }
                set { _league_flag = value; }
            }
            [ProtoMember(4, IsRequired = true, Name=@"leader_name", DataFormat = DataFormat.Default)]
            public string leader_name
            {
                get { return _leader_name; }
                set { _leader_name = value; }
            }
            [ProtoMember(5, IsRequired = true, Name=@"league_tag", DataFormat = DataFormat.Default)]
            public string league_tag
            {
                get { return _league_tag; }
                set { _league_tag = value; }
            }
            [ProtoMember(6, IsRequired = true, Name=@"league_power", DataFormat = DataFormat.TwosComplement)]
            public ulong league_power
            {
                get { return _league_power; }
                set { _league_power = value; }
            }
    
            /// <summary>
            /// Tag 7 is optional: only non-zero values reach the wire; for example, 25 members
            /// becomes 38 19.
            /// </summary>
            [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"member_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [DefaultValue(0)]
            public int member_num
            {
                get { return _member_num; }
                set { _member_num = value; }
            }
    
            [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"language", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [DefaultValue(0)]
            public int language
            {
                get { return _language; }
                set { _language = value; }
            }
    
            /// <summary>
            /// As with tags 7 and 8, a value of 0 is omitted on write, and a decoded message
            /// without tag 9 leaves max_num at 0.
            /// </summary>
            [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"max_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [DefaultValue(0)]
            public int max_num
            {
                get { return _max_num; }
                set { _max_num = value; }
            }
        }
    
    }
}
