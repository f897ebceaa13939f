/*
 * Holds a state value, grid coordinates, a repeated build list of league_build_info entries and an
 * optional kingdom, all for protobuf-net. The four scalars are varints, build entries are nested
 * length-delimited values under tag 4, and a kingdom of 0 is left off the wire.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System;
using ProtoBuf;
namespace proto
{
    namespace new_message
    {
        [Serializable, ProtoContract(Name = @"league_castle_info")]
        public class league_castle_info : IExtensible
        {
            private int _state;
            private int _grid_x;
            private int _grid_y;
            private int _kingdom;
            /// <summary>
            /// The list is readonly and created here; decoding adds each tag 4 entry to it, and an
            /// empty list writes nothing.
            /// </summary>
            private readonly List<proto.new_message.league_build_info> _build = new List<proto.new_message.league_build_info>();
            public league_castle_info() {}
            
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                => null;
        
            [ProtoMember(1, IsRequired = true, Name=@"state", DataFormat = DataFormat.TwosComplement)]
            public int state
            {
                get { return _state; }
                set { _state = value; }
            }
            /// <summary>
            /// grid_x is written even at 0 because IsRequired is set.
            /// </summary>
            [ProtoMember(2, IsRequired = true, Name=@"grid_x", DataFormat = DataFormat.TwosComplement)]
            public int grid_x
            {
                get { return _grid_x; }
                set { _grid_x = value; }
            }
            [ProtoMember(3, IsRequired = true, Name=@"grid_y", DataFormat = DataFormat.TwosComplement)]
            public int grid_y
            {
                get { return _grid_y; }
                set { _grid_y = value; }
            }
            [ProtoMember(4, Name=@"build", DataFormat = DataFormat.Default)]
            public List<proto.new_message.league_build_info> build
            {
                get { return _build; }
            }
    
            /// <summary>
            /// This field is optional with a default of 0: a message lacking tag 5 leaves kingdom
            /// at 0, the same as a sender that set it to 0.
            /// </summary>
            [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"kingdom", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [DefaultValue(0)]
            public int kingdom
            {
                get { return _kingdom; }
                set { _kingdom = value; }
            }
        }
    
    }
}
