/*
 * Serializes a map bookmark through protobuf-net as six required fields tagged 1 to 6. Each
 * accessor only stores and returns its backing field, so nothing is validated here and whatever
 * the caller sets is what goes on the wire.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// A map bookmark: id, kingdom, grid position, name and kind.
    /// </summary>
    [Serializable, ProtoContract(Name = @"C_Info")]
    public class C_Info : IExtensible
    {
        private uint _ID;

        [ProtoMember(1, IsRequired = true, Name = @"ID", DataFormat = DataFormat.TwosComplement)]
        public uint ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private uint _kingid;

        [ProtoMember(2, IsRequired = true, Name = @"kingid", DataFormat = DataFormat.TwosComplement)]
        public uint kingid
        {
            get { return _kingid; }
            set { _kingid = value; }
        }

        /// <summary>
        /// xID and yID are signed ints with TwosComplement, so a negative coordinate is sent as a
        /// ten-byte varint, while 0 to 127 needs one byte.
        /// </summary>
        private int _xID;

        [ProtoMember(3, IsRequired = true, Name = @"xID", DataFormat = DataFormat.TwosComplement)]
        public int xID
        {
            get { return _xID; }
            set { _xID = value; }
        }

        private int _yID;

        [ProtoMember(4, IsRequired = true, Name = @"yID", DataFormat = DataFormat.TwosComplement)]
        public int yID
        {
            get { return _yID; }
            set { _yID = value; }
        }

        /// <summary>
        /// Starts as an empty string, so a new bookmark has a value to write for the required field
        /// 5 even before cName is set.
        /// </summary>
        private string _cName = "";

        [ProtoMember(5, IsRequired = true, Name = @"cName", DataFormat = DataFormat.Default)]
        public string cName
        {
            get { return _cName; }
            set { _cName = value; }
        }

        private int _cType;

        [ProtoMember(6, IsRequired = true, Name = @"cType", DataFormat = DataFormat.TwosComplement)]
        public int cType
        {
            get { return _cType; }
            set { _cType = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
