/*
 * Returns a list of AreaInfo entries at tag 1 and a required unsigned error at tag 2.
 */
namespace proto.new_message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="s2c_get_map_area_info_response")]
  public class s2c_get_map_area_info_response : global::ProtoBuf.IExtensible
  {
    public s2c_get_map_area_info_response() {}
    /// <summary>
    /// Never null. Each AreaInfo becomes its own tag 1 entry, and an empty list writes nothing, so
    /// a reader gets an empty list rather than null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AreaInfo> _area_list = new global::System.Collections.Generic.List<AreaInfo>();
    [global::ProtoBuf.ProtoMember(1, Name="area_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AreaInfo> area_list
    {
      get { return _area_list; }
    }
  
    private uint _error;
    /// <summary>
    /// error is written even when it is 0 and even when area_list is empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint error
    {
      get { return _error; }
      set { _error = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return null; }
  }
  
}
