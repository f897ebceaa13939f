using System;
using ProtoBuf;

namespace proto.new_message
{
    /// <summary>
    /// The map points around the requested cell. The guide path reads the s2c_Get_MapView_response
    /// reply with this class, so ErrCode and map_info keep its tags.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_enter_map_response")]
    public class s2c_enter_map_response : IExtensible
    {
        private uint _ErrCode;

        [ProtoMember(2, IsRequired = true, Name = @"ErrCode", DataFormat = DataFormat.TwosComplement)]
        public uint ErrCode
        {
            get { return _ErrCode; }
            set { _ErrCode = value; }
        }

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
