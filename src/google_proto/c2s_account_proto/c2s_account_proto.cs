/*
 * protobuf-net contracts for account registration. The request carries name, password and account
 * type; the response carries an error code, user id and server id. Every field is required. Both
 * classes implement IExtensible so that fields they do not know are kept in an extension object.
 */
using System;
using ProtoBuf;

namespace google_proto.c2s_account_proto {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_account_register_request")]
    public partial class c2s_account_register_request : global::ProtoBuf.IExtensible {
        public c2s_account_register_request() {
        }
        private string _name;
        private string _password;
        private global::google_proto.message_common.account_type _type;

        /// <summary>
        /// Field numbers and names define the wire format; changing either breaks agreement with
        /// the peer that decodes it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name {
            get { return _name; }
            set { this._name = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"password", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string password {
            get { return _password; }
            set { this._password = value; }
        }

        /// <summary>
        /// TwosComplement writes the enum value as a plain varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::google_proto.message_common.account_type type {
            get { return _type; }
            set { this._type = value; }
        }

        #region IExtensible Members

        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Explicit interface implementation. protobuf-net creates the extension store on demand
        /// when createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        #endregion

    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_account_register_response")]
    public partial class s2c_account_register_response : global::ProtoBuf.IExtensible {
        public s2c_account_register_response() {
        }
        private int _register_errorcode;
        private ulong _user_id;
        private int _server_id;

        /// <summary>
        /// TwosComplement encodes the int as a varint, so a negative code takes ten bytes on the
        /// wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"register_errorcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int register_errorcode {
            get { return _register_errorcode; }
            set { _register_errorcode = value; }
        }

        /// <summary>
        /// FixedSize writes user_id as a fixed 8-byte value instead of a varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"user_id", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public ulong user_id {
            get { return _user_id; }
            set { this._user_id = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"server_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int server_id {
            get { return _server_id; }
            set { this._server_id = value; }
        }

        #region IExtensible Members

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        #endregion

    }


}
