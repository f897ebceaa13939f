/*
 * Returns a list of castle_info entries together with an error_id, a city_id and a user_id. The
 * scalars are required, while the list is repeated and omitted from the wire when empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The castles of a user.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_castleinfo_response")]
    public class s2c_castleinfo_response : IExtensible
    {
        private int _error_id;

        [ProtoMember(1, IsRequired = true, Name = @"error_id", DataFormat = DataFormat.TwosComplement)]
        public int error_id
        {
            get { return _error_id; }
            set { _error_id = value; }
        }

        /// <summary>
        /// Created with the object and exposed without a setter, so it is never null. Deserializing
        /// into a used instance appends to the castles already there.
        /// </summary>
        private readonly List<castle_info> _castle_info = new List<castle_info>();

        [ProtoMember(2, Name = @"castle_info", DataFormat = DataFormat.Default)]
        public List<castle_info> castle_info
        {
            get { return _castle_info; }
        }

        private uint _city_id;

        [ProtoMember(3, IsRequired = true, Name = @"city_id", DataFormat = DataFormat.TwosComplement)]
        public uint city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        /// <summary>
        /// A 64-bit unsigned id, written as a varint of one to ten bytes.
        /// </summary>
        private ulong _user_id;

        [ProtoMember(4, IsRequired = true, Name = @"user_id", DataFormat = DataFormat.TwosComplement)]
        public ulong user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
