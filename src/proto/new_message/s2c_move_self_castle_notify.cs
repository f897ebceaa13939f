/*
 * Protobuf-net notify with one required CastleInfo at tag 1, the same type that
 * s2c_move_in_castle_notify carries at tag 2.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The player's own castle has moved.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_move_self_castle_notify")]
    public class s2c_move_self_castle_notify : IExtensible
    {
        /// <summary>
        /// No initializer, so it is null until set or read. Unknown tags next to it are dropped.
        /// </summary>
        private CastleInfo _castle_info;

        [ProtoMember(1, IsRequired = true, Name = @"castle_info", DataFormat = DataFormat.Default)]
        public CastleInfo castle_info
        {
            get { return _castle_info; }
            set { _castle_info = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
