/*
 * Carries one hero's state as a protobuf-net message with eleven fields, all required except the
 * repeated heroJob list. Scalars are stored and returned as given. heroJob is a getter-only list
 * created with the object, so it is filled with Add rather than replaced.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = @"HeroInfo")]
    public class HeroInfo : IExtensible
    {
        private uint _heroID;

        [ProtoMember(1, IsRequired = true, Name = @"heroID", DataFormat = DataFormat.TwosComplement)]
        public uint heroID
        {
            get { return _heroID; }
            set { _heroID = value; }
        }

        private string _heroName = "";

        [ProtoMember(2, IsRequired = true, Name = @"heroName", DataFormat = DataFormat.Default)]
        public string heroName
        {
            get { return _heroName; }
            set { _heroName = value; }
        }

        private int _heroState;

        [ProtoMember(3, IsRequired = true, Name = @"heroState", DataFormat = DataFormat.TwosComplement)]
        public int heroState
        {
            get { return _heroState; }
            set { _heroState = value; }
        }

        /// <summary>
        /// heroFace and heroState are plain ints, and this class defines no named values for them.
        /// </summary>
        private int _heroFace;

        [ProtoMember(4, IsRequired = true, Name = @"heroFace", DataFormat = DataFormat.TwosComplement)]
        public int heroFace
        {
            get { return _heroFace; }
            set { _heroFace = value; }
        }

        private int _heroLevel;

        [ProtoMember(5, IsRequired = true, Name = @"heroLevel", DataFormat = DataFormat.TwosComplement)]
        public int heroLevel
        {
            get { return _heroLevel; }
            set { _heroLevel = value; }
        }

        /// <summary>
        /// heroJob has no IsRequired flag because it is repeated. An empty list writes nothing, and
        /// deserializing into an instance appends to the items it already holds.
        /// </summary>
        private readonly List<uint> _heroJob = new List<uint>();

        /// <summary>
        /// Without IsPacked, each job id is written with its own key and varint; for example, two
        /// jobs 3 and 5 take four bytes: 0x30 0x03 0x30 0x05.
        /// </summary>
        [ProtoMember(6, Name = @"heroJob", DataFormat = DataFormat.TwosComplement)]
        public List<uint> heroJob
        {
            get { return _heroJob; }
        }

        private int _heroPower;

        [ProtoMember(7, IsRequired = true, Name = @"heroPower", DataFormat = DataFormat.TwosComplement)]
        public int heroPower
        {
            get { return _heroPower; }
            set { _heroPower = value; }
        }

        private uint _heroPos;

        [ProtoMember(8, IsRequired = true, Name = @"heroPos", DataFormat = DataFormat.TwosComplement)]
        public uint heroPos
        {
            get { return _heroPos; }
            set { _heroPos = value; }
        }

        /// <summary>
        /// extend defaults to an empty string and is carried as an unparsed string at field 9.
        /// </summary>
        private string _extend = "";

        [ProtoMember(9, IsRequired = true, Name = @"extend", DataFormat = DataFormat.Default)]
        public string extend
        {
            get { return _extend; }
            set { _extend = value; }
        }

        private uint _heroCity;

        [ProtoMember(10, IsRequired = true, Name = @"heroCity", DataFormat = DataFormat.TwosComplement)]
        public uint heroCity
        {
            get { return _heroCity; }
            set { _heroCity = value; }
        }

        /// <summary>
        /// heroExp is unsigned while heroLevel is signed. The two are independent fields, and
        /// nothing here derives one from the other.
        /// </summary>
        private uint _heroExp;

        [ProtoMember(11, IsRequired = true, Name = @"heroExp", DataFormat = DataFormat.TwosComplement)]
        public uint heroExp
        {
            get { return _heroExp; }
            set { _heroExp = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
