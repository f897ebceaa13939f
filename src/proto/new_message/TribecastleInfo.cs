/*
 * Describes one tribe castle on the map as a flat protobuf-net message of ten required varint
 * fields. The class only gets and sets them, with no logic linking one field to another.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// A barbarian (tribe) castle on the map. relic_id is a relic_attribute row, 0 for none.
    /// </summary>
    [Serializable, ProtoContract(Name = @"TribecastleInfo")]
    public class TribecastleInfo : IExtensible
    {
        private uint _AID;

        /// <summary>
        /// The peer matches fields on tags 1 to 10, not on names. Renaming a property leaves the
        /// wire format unchanged, but changing a tag number breaks decoding on the other side.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"AID", DataFormat = DataFormat.TwosComplement)]
        public uint AID
        {
            get { return _AID; }
            set { _AID = value; }
        }

        private int _tribeLevel;

        [ProtoMember(2, IsRequired = true, Name = @"tribeLevel", DataFormat = DataFormat.TwosComplement)]
        public int tribeLevel
        {
            get { return _tribeLevel; }
            set { _tribeLevel = value; }
        }

        private int _Acount;

        [ProtoMember(3, IsRequired = true, Name = @"Acount", DataFormat = DataFormat.TwosComplement)]
        public int Acount
        {
            get { return _Acount; }
            set { _Acount = value; }
        }

        private int _left_time;

        [ProtoMember(4, IsRequired = true, Name = @"left_time", DataFormat = DataFormat.TwosComplement)]
        public int left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }

        private int _state;

        [ProtoMember(5, IsRequired = true, Name = @"state", DataFormat = DataFormat.TwosComplement)]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }

        private int _gridX;

        /// <summary>
        /// gridX and gridY go out under tags 6 and 7 (key bytes 0x30 and 0x38). As plain varints, a
        /// coordinate from 0 to 127 takes one byte and a negative one takes ten.
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name = @"gridX", DataFormat = DataFormat.TwosComplement)]
        public int gridX
        {
            get { return _gridX; }
            set { _gridX = value; }
        }

        private int _gridY;

        [ProtoMember(7, IsRequired = true, Name = @"gridY", DataFormat = DataFormat.TwosComplement)]
        public int gridY
        {
            get { return _gridY; }
            set { _gridY = value; }
        }

        private int _left_hire;

        [ProtoMember(8, IsRequired = true, Name = @"left_hire", DataFormat = DataFormat.TwosComplement)]
        public int left_hire
        {
            get { return _left_hire; }
            set { _left_hire = value; }
        }

        private int _hire_count;

        [ProtoMember(9, IsRequired = true, Name = @"hire_count", DataFormat = DataFormat.TwosComplement)]
        public int hire_count
        {
            get { return _hire_count; }
            set { _hire_count = value; }
        }

        private uint _relic_id;

        /// <summary>
        /// relic_id uses key byte 0x50, which is tag 10 shifted left by 3 with wire type 0. Because
        /// the field is required, a relic_id of 0 is still written rather than left out.
        /// </summary>
        [ProtoMember(10, IsRequired = true, Name = @"relic_id", DataFormat = DataFormat.TwosComplement)]
        public uint relic_id
        {
            get { return _relic_id; }
            set { _relic_id = value; }
        }

        /// <summary>
        /// With no extension store, any extra tags received for a castle are discarded while
        /// reading.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
