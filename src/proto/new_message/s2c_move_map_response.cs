/*
 * Protobuf-net reply with a required unsigned ErrCode and a required ManyPointInfo sub-message.
 */
using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The map points around the requested cell; ErrCode and map_info keep the tags of
    /// s2c_Get_MapView_response.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_move_map_response")]
    public class s2c_move_map_response : IExtensible
    {
        /// <summary>
        /// No field uses tag 1, so a tag-1 field in incoming bytes is dropped as unknown; ErrCode
        /// starts at tag 2.
        /// </summary>
        private uint _ErrCode;

        [ProtoMember(2, IsRequired = true, Name = @"ErrCode", DataFormat = DataFormat.TwosComplement)]
        public uint ErrCode
        {
            get { return _ErrCode; }
            set { _ErrCode = value; }
        }

        /// <summary>
        /// Null in a new instance until it is assigned or read from tag 3.
        /// </summary>
        private ManyPointInfo _map_info;

        [ProtoMember(3, IsRequired = true, Name = @"map_info", DataFormat = DataFormat.Default)]
        public ManyPointInfo map_info
        {
            get { return _map_info; }
            set { _map_info = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return null; }
    }
}
