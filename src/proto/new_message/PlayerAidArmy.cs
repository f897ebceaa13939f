/*
 * Groups a player's name, rank and arrived_time with a repeated aid_list of AidArmyInfo entries in
 * one protobuf-net message; each list element travels as a nested length-delimited AidArmyInfo
 * under tag 4.
 */
using System.Collections.Generic;
using System;
using ProtoBuf;
namespace proto
{
    namespace new_message
    {
        [Serializable, ProtoContract(Name = @"PlayerAidArmy")]
        public class PlayerAidArmy : IExtensible
        {
            private string _player_name;
            private int _player_rank;
            private int _arrived_time;
            /// <summary>
            /// The list is created once and is readonly; protobuf-net appends each decoded
            /// AidArmyInfo, so the list order matches the order of the tag 4 entries in the stream.
            /// </summary>
            private readonly List<proto.new_message.AidArmyInfo> _aid_list = new List<proto.new_message.AidArmyInfo>();
            public PlayerAidArmy() {}
            
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                => null;
        
            /// <summary>
            /// player_name has no initializer and stays null until it is assigned or decoded.
            /// </summary>
            [ProtoMember(1, IsRequired = true, Name=@"player_name", DataFormat = DataFormat.Default)]
            public string player_name
            {
                get { return _player_name; }
                set { _player_name = value; }
            }
            [ProtoMember(2, IsRequired = true, Name=@"player_rank", DataFormat = DataFormat.TwosComplement)]
            public int player_rank
            {
                get { return _player_rank; }
                set { _player_rank = value; }
            }
            [ProtoMember(3, IsRequired = true, Name=@"arrived_time", DataFormat = DataFormat.TwosComplement)]
            public int arrived_time
            {
                get { return _arrived_time; }
                set { _arrived_time = value; }
            }
            [ProtoMember(4, Name=@"aid_list", DataFormat = DataFormat.Default)]
            public List<proto.new_message.AidArmyInfo> aid_list
            {
                get { return _aid_list; }
            }
        }
    
    }
}
