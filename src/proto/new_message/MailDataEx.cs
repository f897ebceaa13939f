/*
 * Holds the header of one mail as a protobuf-net message of seven required fields on tags 1 to 7.
 * The two strings start empty, and the five uints are written as varints even when zero, so every
 * header carries all seven fields on the wire.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Header of one mail: guid, type and sub type, JSON digest, attachment flag, time and state
    /// (1 unread, 3 attachment taken).
    /// </summary>
    [Serializable, ProtoContract(Name = @"MailDataEx")]
    public class MailDataEx : IExtensible
    {
        /// <summary>
        /// guid is held as a plain string, not a System.Guid, so no format is enforced here.
        /// </summary>
        private string _guid = "";
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.Default)]
        public string guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        private uint _type;
        [ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }

        private uint _subType;
        [ProtoMember(3, IsRequired = true, Name = @"subType", DataFormat = DataFormat.TwosComplement)]
        public uint subType
        {
            get { return _subType; }
            set { _subType = value; }
        }

        /// <summary>
        /// digest is carried as an opaque protobuf string; nothing in this class parses the JSON it
        /// holds.
        /// </summary>
        private string _digest = "";
        [ProtoMember(4, IsRequired = true, Name = @"digest", DataFormat = DataFormat.Default)]
        public string digest
        {
            get { return _digest; }
            set { _digest = value; }
        }

        /// <summary>
        /// get is a uint, so any value up to 4294967295 fits; nothing here limits it to 0 or 1.
        /// </summary>
        private uint _get;
        [ProtoMember(5, IsRequired = true, Name = @"get", DataFormat = DataFormat.TwosComplement)]
        public uint get
        {
            get { return _get; }
            set { _get = value; }
        }

        private uint _stamp;
        [ProtoMember(6, IsRequired = true, Name = @"stamp", DataFormat = DataFormat.TwosComplement)]
        public uint stamp
        {
            get { return _stamp; }
            set { _stamp = value; }
        }

        /// <summary>
        /// state arrives as a raw uint, and values other than the ones named in the summary pass
        /// through unchecked.
        /// </summary>
        private uint _state;
        [ProtoMember(7, IsRequired = true, Name = @"state", DataFormat = DataFormat.TwosComplement)]
        public uint state
        {
            get { return _state; }
            set { _state = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
