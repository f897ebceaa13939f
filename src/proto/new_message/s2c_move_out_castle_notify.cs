/*
 * Protobuf-net notify whose sole field is a required LocalInfo sub-message at tag 1.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// A castle has left a map position.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_move_out_castle_notify")]
    public class s2c_move_out_castle_notify : IExtensible
    {
        /// <summary>
        /// Holds null in a new instance and after reading a message that lacks tag 1, so test it
        /// before use.
        /// </summary>
        private LocalInfo _pos;

        [ProtoMember(1, IsRequired = true, Name = @"pos", DataFormat = DataFormat.Default)]
        public LocalInfo pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
