/*
 * Carries the reply to a castle race change: error_code, race and castle_id as unsigned values and
 * left_time as a signed value. All four are under tags 1 to 4 and required, so each is written
 * even when zero.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The race change that has started.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_castle_change_race_response")]
    public class s2c_castle_change_race_response : IExtensible
    {
        private uint _error_code;

        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public uint error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        private uint _race;

        [ProtoMember(2, IsRequired = true, Name = @"race", DataFormat = DataFormat.TwosComplement)]
        public uint race
        {
            get { return _race; }
            set { _race = value; }
        }

        private uint _castle_id;

        [ProtoMember(3, IsRequired = true, Name = @"castle_id", DataFormat = DataFormat.TwosComplement)]
        public uint castle_id
        {
            get { return _castle_id; }
            set { _castle_id = value; }
        }

        /// <summary>
        /// Unlike the other three fields this one is signed, so a reader must allow for values
        /// below zero. As a two's-complement varint, a value of -1 takes ten bytes.
        /// </summary>
        private int _left_time;

        [ProtoMember(4, IsRequired = true, Name = @"left_time", DataFormat = DataFormat.TwosComplement)]
        public int left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
