/*
 * Describes one resource point on the map as a protobuf-net message of six required fields: a uint
 * id, plus signed ints for type, level, amount and grid position. Each is a varint written even
 * when zero.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// A resource point on the map; Rtype is the Res_Type value.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ResourceInfo")]
    public class ResourceInfo : IExtensible
    {
        private uint _resID;

        [ProtoMember(1, IsRequired = true, Name = @"resID", DataFormat = DataFormat.TwosComplement)]
        public uint resID
        {
            get { return _resID; }
            set { _resID = value; }
        }

        /// <summary>
        /// Rtype is an int rather than an enum type, so any value passes through unchanged; 3, for
        /// example, goes out as 0x10 0x03.
        /// </summary>
        private int _Rtype;

        [ProtoMember(2, IsRequired = true, Name = @"Rtype", DataFormat = DataFormat.TwosComplement)]
        public int Rtype
        {
            get { return _Rtype; }
            set { _Rtype = value; }
        }

        private int _resLevel;

        [ProtoMember(3, IsRequired = true, Name = @"resLevel", DataFormat = DataFormat.TwosComplement)]
        public int resLevel
        {
            get { return _resLevel; }
            set { _resLevel = value; }
        }

        /// <summary>
        /// rescount is signed. A count of 1000 takes two bytes after the key 0x20, but a negative
        /// count would take ten.
        /// </summary>
        private int _rescount;

        [ProtoMember(4, IsRequired = true, Name = @"rescount", DataFormat = DataFormat.TwosComplement)]
        public int rescount
        {
            get { return _rescount; }
            set { _rescount = value; }
        }

        private int _gridX;

        [ProtoMember(5, IsRequired = true, Name = @"gridX", DataFormat = DataFormat.TwosComplement)]
        public int gridX
        {
            get { return _gridX; }
            set { _gridX = value; }
        }

        private int _gridY;

        [ProtoMember(6, IsRequired = true, Name = @"gridY", DataFormat = DataFormat.TwosComplement)]
        public int gridY
        {
            get { return _gridY; }
            set { _gridY = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
