/*
 * Carries a single required area_id; s2c_get_magic_point_info_response holds area_id at tag 2,
 * while here it is tag 1.
 */
namespace proto.new_message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="c2s_get_magic_point_info_request")]
  public class c2s_get_magic_point_info_request : global::ProtoBuf.IExtensible
  {
    public c2s_get_magic_point_info_request() {}
    
    private uint _area_id;
    /// <summary>
    /// Written as a varint on every serialize, even when it is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="area_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint area_id
    {
      get { return _area_id; }
      set { _area_id = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return null; }
  }
  
}
