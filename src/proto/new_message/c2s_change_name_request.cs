/*
 * Sends a rename as one protobuf-net message holding an operation type, a user id, a castle id and
 * the new name. All four fields are required, so both ids are written whatever value op_type
 * holds.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Renames a player or a castle.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_change_name_request")]
    public class c2s_change_name_request : IExtensible
    {
        private Change_Name_Type _op_type;

        /// <summary>
        /// The enum goes out as its underlying number, in a plain varint under key byte 0x08.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"op_type", DataFormat = DataFormat.TwosComplement)]
        public Change_Name_Type op_type
        {
            get { return _op_type; }
            set { _op_type = value; }
        }

        private ulong _user_id;

        [ProtoMember(2, IsRequired = true, Name = @"user_id", DataFormat = DataFormat.TwosComplement)]
        public ulong user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }

        private uint _castle_id;

        [ProtoMember(3, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint castle_id
        {
            get { return _castle_id; }
            set { _castle_id = value; }
        }

        private string _op_name;

        /// <summary>
        /// op_name is written as length-delimited UTF-8 under key byte 0x22 (tag 4, wire type 2),
        /// followed by its byte length and then the bytes.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"op_name", DataFormat = DataFormat.Default)]
        public string op_name
        {
            get { return _op_name; }
            set { _op_name = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
