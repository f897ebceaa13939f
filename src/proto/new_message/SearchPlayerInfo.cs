/*
 * Describes one player result for protobuf-net: five required members, namely an unsigned id, a
 * name, an icon, power and level, plus optional league_name and league_tag strings that default to
 * empty. SearchPlayerList carries a repeated list of these. The two optional strings start as the
 * empty string, so an omitted field and an empty one look the same after decoding.
 */
using System.ComponentModel;
using System;
using ProtoBuf;
namespace proto
{
    namespace new_message
    {
        [Serializable, ProtoContract(Name = @"SearchPlayerInfo")]
        public class SearchPlayerInfo : IExtensible
        {
            private ulong _player_id;
            private string _player_name;
            private int _player_icon;
            /// <summary>
            /// player_power is a 32-bit int here, so values above 2,147,483,647 cannot be
            /// represented.
            /// </summary>
            private int _player_power;
            private int _player_level;
            /// <summary>
            /// Initialized to the empty string to match DefaultValue, so an instance decoded
            /// without tag 6 reads as empty rather than null.
            /// </summary>
            private string _league_name = "";
            private string _league_tag = "";
            public SearchPlayerInfo() {}
            
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                => null;
        
            /// <summary>
            /// player_id is a ulong written as a varint; ids under 128 take one byte after the key
            /// 0x08.
            /// </summary>
            [ProtoMember(1, IsRequired = true, Name=@"player_id", DataFormat = DataFormat.TwosComplement)]
            public ulong player_id
            {
                get { return _player_id; }
                set { _player_id = value; }
            }
            [ProtoMember(2, IsRequired = true, Name=@"player_name", DataFormat = DataFormat.Default)]
            public string player_name
            {
                get { return _player_name; }
                set { _player_name = value; }
            }
            [ProtoMember(3, IsRequired = true, Name=@"player_icon", DataFormat = DataFormat.TwosComplement)]
            public int player_icon
            {
                get { return _player_icon; }
                set { _player_icon = value; }
            }
            [ProtoMember(4, IsRequired = true, Name=@"player_power", DataFormat = DataFormat.TwosComplement)]
            public int player_power
            {
                get { return _player_power; }
                set { _player_power = value; }
            }
            [ProtoMember(5, IsRequired = true, Name=@"player_level", DataFormat = DataFormat.TwosComplement)]
            public int player_level
            {
                get { return _player_level; }
                set { _player_level = value; }
            }
    
            /// <summary>
            /// Skipped on write when it equals the empty-string default, so a player with no league
            /// name adds no bytes for tag 6.
            /// </summary>
            [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"league_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [DefaultValue("")]
            public string league_name
            {
                get { return _league_name; }
                set { _league_name = value; }
            }
    
            [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"league_tag", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [DefaultValue("")]
            public string league_tag
            {
                get { return _league_tag; }
                set { _league_tag = value; }
            }
        }
    
    }
}
