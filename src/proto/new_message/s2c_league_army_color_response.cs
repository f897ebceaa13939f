/*
 * Reply message for protobuf-net with an unsigned error code at field 1 and a signed army_color at
 * field 2, both required varints.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The army colour now in force.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_league_army_color_response")]
    public class s2c_league_army_color_response : IExtensible
    {
        private uint _error_code;
        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// army_color is an int with no range check here; a zero colour is still written because
        /// the field is required.
        /// </summary>
        private int _army_color;
        [ProtoMember(2, IsRequired = true, Name = @"army_color", DataFormat = DataFormat.TwosComplement)]
        public int army_color
        {
            get { return _army_color; }
            set { _army_color = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
