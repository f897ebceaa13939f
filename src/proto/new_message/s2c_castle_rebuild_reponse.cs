/*
 * Holds the reply to a castle rebuild: an unsigned error_code and a nested castle_info message,
 * both required.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The rebuilt castle.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_castle_rebuild_reponse")]
    public class s2c_castle_rebuild_reponse : IExtensible
    {
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// A reference field that stays null until it is assigned or read from the wire. The nested
        /// message is written length-prefixed under tag 2.
        /// </summary>
        private castle_info _castle_info;

        [ProtoMember(2, IsRequired = true, Name = @"castle_info", DataFormat = DataFormat.Default)]
        public castle_info castle_info
        {
            get { return _castle_info; }
            set { _castle_info = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
