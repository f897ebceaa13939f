/*
 * protobuf-net message contracts for four request/response pairs (magic goods by area, a zone
 * circle change, the kingdom list and one kingdom) plus the KindomInfo record they carry. Each
 * class keeps its values in private fields behind properties tagged with a field number. That
 * number, not the property name, is what goes on the wire, so renumbering a member breaks
 * compatibility with the other side. GetExtensionObject returns null in every class, so no
 * extension object is supplied to hold unknown fields.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto.new_message
{
    [Serializable, ProtoContract(Name = "c2s_Get_Magic_Goods_request")]
    public class c2s_Get_Magic_Goods_request : IExtensible
    {
        private uint _area_id;

        /// <summary>
        /// protobuf-net creates instances through this parameterless constructor before filling the
        /// fields.
        /// </summary>
        public c2s_Get_Magic_Goods_request()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return null;
        }

        /// <summary>
        /// IsRequired makes protobuf-net write the field even at its default, so an area_id of 0 is
        /// still sent. TwosComplement on a uint is a plain varint: 300 takes two bytes, while
        /// values under 128 take one.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = "area_id", DataFormat = DataFormat.TwosComplement)]
        public uint area_id
        {
            get
            {
                return this._area_id;
            }
            set
            {
                this._area_id = value;
            }
        }
    }

    [Serializable, ProtoContract(Name = "s2c_Get_Magic_Goods_response")]
    public class s2c_Get_Magic_Goods_response : IExtensible
    {
        private int _error_code;
        private uint _area_id;
        private MagicGoods _goods_info;
     
        public s2c_Get_Magic_Goods_response()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return null;
        }

        /// <summary>
        /// error_code is a signed int, unlike the uint error fields of the other responses. With
        /// TwosComplement, a negative code such as -1 is sign-extended to a ten-byte varint.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = "error_code", DataFormat = DataFormat.TwosComplement)]
        public int error_code
        {
            get { return this._error_code; }
            set { this._error_code = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = "area_id", DataFormat = DataFormat.TwosComplement)]
        public uint area_id
        {
            get
            {
                return this._area_id;
            }
            set
            {
                this._area_id = value;
            }
        }

        /// <summary>
        /// A message-typed member with DataFormat.Default is written as a length-prefixed nested
        /// message under field 3.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = "goods_info", DataFormat = DataFormat.Default)]
        public MagicGoods goods_info
        {
            get
            {
                return this._goods_info;
            }
            set
            {
                this._goods_info = value;
            }
        }
    }


    /// <summary>
    /// Carries both a zone id and a circle id; the matching response returns a circle_id beside its
    /// error value.
    /// </summary>
    [Serializable, ProtoContract(Name = "c2s_get_change_zone_circle_request")]
    public class c2s_get_change_zone_circle_request : IExtensible
    {
        private uint _zone_id;
        private uint _circle_id;

        public c2s_get_change_zone_circle_request()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return null;
        }

        [ProtoMember(1, IsRequired = true, Name = "zone_id", DataFormat = DataFormat.TwosComplement)]
        public uint zone_id
        {
            get
            {
                return this._zone_id;
            }
            set
            {
                this._zone_id = value;
            }
        }

        [ProtoMember(2, IsRequired = true, Name = "circle_id", DataFormat = DataFormat.TwosComplement)]
        public uint circle_id
        {
            get
            {
                return this._circle_id;
            }
            set
            {
                this._circle_id = value;
            }
        }
    }

    [Serializable, ProtoContract(Name = "s2c_get_change_zone_circle_response")]
    public class s2c_get_change_zone_circle_response : IExtensible
    {
        /// <summary>
        /// Unsigned here, so this error field cannot hold negative codes the way error_code in the
        /// magic goods response can.
        /// </summary>
        private uint _error;
        private uint _circle_id;

        public s2c_get_change_zone_circle_response()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return null;
        }

        [ProtoMember(1, IsRequired = true, Name = "error", DataFormat = DataFormat.TwosComplement)]
        public uint error
        {
            get
            {
                return this._error;
            }
            set
            {
                this._error = value;
            }
        }

        [ProtoMember(2, IsRequired = true, Name = "circle_id", DataFormat = DataFormat.TwosComplement)]
        public uint circle_id
        {
            get
            {
                return this._circle_id;
            }
            set
            {
                this._circle_id = value;
            }
        }
    }

    /// <summary>
    /// Fields 1 to 8 fix the wire layout. The three name strings use DataFormat.Default and go out
    /// as UTF-8, length-prefixed; the ints use plain varints, so negatives cost ten bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = "KindomInfo")]
    public class KindomInfo : IExtensible
    {
        private int _kingdom_id;
        private string _kingdom_name;
        private string _league_name;
        private string _king_name;
        private int _language;
        private int _start_time;
        private int _protect_time;
        private int _state;

        public KindomInfo()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return null;
        }

        [ProtoMember(1, IsRequired = true, Name = "kingdom_id", DataFormat = DataFormat.TwosComplement)]
        public int kingdom_id
        {
            get
            {
                return this._kingdom_id;
            }
            set
            {
                this._kingdom_id = value;
            }
        }

        [ProtoMember(2, IsRequired = true, Name = "kingdom_name", DataFormat = DataFormat.Default)]
        public string kingdom_name
        {
            get
            {
                return this._kingdom_name;
            }
            set
            {
                this._kingdom_name = value;
            }
        }

        [ProtoMember(3, IsRequired = true, Name = "league_name", DataFormat = DataFormat.Default)]
        public string league_name
        {
            get
            {
                return this._league_name;
            }
            set
            {
                this._league_name = value;
            }
        }

        [ProtoMember(4, IsRequired = true, Name = "king_name", DataFormat = DataFormat.Default)]
        public string king_name
        {
            get
            {
                return this._king_name;
            }
            set
            {
                this._king_name = value;
            }
        }

        [ProtoMember(5, IsRequired = true, Name = "language", DataFormat = DataFormat.TwosComplement)]
        public int language
        {
            get
            {
                return this._language;
            }
            set
            {
                this._language = value;
            }
        }

        [ProtoMember(6, IsRequired = true, Name = "start_time", DataFormat = DataFormat.TwosComplement)]
        public int start_time
        {
            get
            {
                return this._start_time;
            }
            set
            {
                this._start_time = value;
            }
        }

        [ProtoMember(7, IsRequired = true, Name = "protect_time", DataFormat = DataFormat.TwosComplement)]
        public int protect_time
        {
            get
            {
                return this._protect_time;
            }
            set
            {
                this._protect_time = value;
            }
        }

        [ProtoMember(8, IsRequired = true, Name = "state", DataFormat = DataFormat.TwosComplement)]
        public int state
        {
            get
            {
                return this._state;
            }
            set
            {
                this._state = value;
            }
        }
    }

    /// <summary>
    /// Has no members, so it serializes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = "c2s_get_kindom_info_list_request")]
    public class c2s_get_kindom_info_list_request : IExtensible
    {
        public c2s_get_kindom_info_list_request()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return null;
        }
    }

    [Serializable, ProtoContract(Name = "s2c_get_kindom_info_list_response")]
    public class s2c_get_kindom_info_list_response : IExtensible
    {
        private uint _error;
        /// <summary>
        /// Readonly with a get-only property, so protobuf-net appends decoded entries to this list
        /// instead of replacing it. A response with no entries yields an empty list, never null.
        /// </summary>
        private readonly List<KindomInfo> _kingdom_list = new List<KindomInfo>();

        public s2c_get_kindom_info_list_response()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return null;
        }

        /// <summary>
        /// Not IsRequired and repeated: each KindomInfo is written as its own field-1 entry, and an
        /// empty list writes nothing.
        /// </summary>
        [ProtoMember(1, Name = "kingdom_list", DataFormat = DataFormat.Default)]
        public List<KindomInfo> kingdom_list
        {
            get
            {
                return this._kingdom_list;
            }
        }

        /// <summary>
        /// error is field 2 in this response, after the list, while the other responses number
        /// their error first; the numbers, not the order of members in the class, decide this.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = "error", DataFormat = DataFormat.TwosComplement)]
        public uint error
        {
            get
            {
                return this._error;
            }
            set
            {
                this._error = value;
            }
        }
    }

    [Serializable, ProtoContract(Name = "c2s_get_one_kindom_info_request")]
    public class c2s_get_one_kindom_info_request : IExtensible
    {
        private uint _kingdom_id;

        public c2s_get_one_kindom_info_request()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return null;
        }

        /// <summary>
        /// A uint varint: a kingdom id of 5 takes one byte after the tag.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = "kingdom_id", DataFormat = DataFormat.TwosComplement)]
        public uint kingdom_id
        {
            get
            {
                return this._kingdom_id;
            }
            set
            {
                this._kingdom_id = value;
            }
        }
    }

    [Serializable, ProtoContract(Name = "s2c_get_one_kindom_info_response")]
    public class s2c_get_one_kindom_info_response : IExtensible
    {
        private uint _error;
        private KindomInfo _kingdom_info;

        public s2c_get_one_kindom_info_response()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return null;
        }

        [ProtoMember(1, IsRequired = true, Name = "error", DataFormat = DataFormat.TwosComplement)]
        public uint error
        {
            get
            {
                return this._error;
            }
            set
            {
                this._error = value;
            }
        }

        /// <summary>
        /// The whole KindomInfo is nested as a length-prefixed message under field 2, with the same
        /// eight fields as an entry in the list response.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = "kingdom_info", DataFormat = DataFormat.Default)]
        public KindomInfo kingdom_info
        {
            get
            {
                return this._kingdom_info;
            }
            set
            {
                this._kingdom_info = value;
            }
        }
    }
}
