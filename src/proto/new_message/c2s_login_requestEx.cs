/*
 * Protobuf-net message of one unsigned type code followed by four strings at tags 2 to 5. Every
 * field is marked required, so each is written even when it is empty or zero.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// Login to the login server: account type, name, password digest and platform.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_login_requestEx")]
    public class c2s_login_requestEx : IExtensible
    {
        private uint _type;

        /// <summary>
        /// The type travels as an unsigned varint: a value from 0 to 127 takes one byte, and 300
        /// takes two.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }

        private string _name = "";

        [ProtoMember(2, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Stored and sent exactly as given, with no hashing or checking in this class, so any
        /// digest has to be made before the setter is called.
        /// </summary>
        private string _password = "";

        [ProtoMember(3, IsRequired = true, Name = @"password", DataFormat = DataFormat.Default)]
        public string password
        {
            get { return _password; }
            set { _password = value; }
        }

        private string _platform = "";

        [ProtoMember(4, IsRequired = true, Name = @"platform", DataFormat = DataFormat.Default)]
        public string platform
        {
            get { return _platform; }
            set { _platform = value; }
        }

        /// <summary>
        /// Defaults to empty, so unless a caller sets it, tag 5 carries a zero-length string.
        /// </summary>
        private string _reserve = "";

        [ProtoMember(5, IsRequired = true, Name = @"reserve", DataFormat = DataFormat.Default)]
        public string reserve
        {
            get { return _reserve; }
            set { _reserve = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
