/*
 * Holds one area entry as a protobuf-net message with five required fields at tags 1 to 5. It is
 * the element type of area_list in s2c_get_map_area_info_response.
 */
namespace proto.new_message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="AreaInfo")]
  public class AreaInfo : global::ProtoBuf.IExtensible
  {
    public AreaInfo() {}
    
    private uint _area_id;
    /// <summary>
    /// Required means protobuf-net writes this field on every serialize, even when area_id is 0.
    /// TwosComplement sends the uint as a plain varint, so 0 takes one byte and 300 takes two.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="area_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint area_id
    {
      get { return _area_id; }
      set { _area_id = value; }
    }
    private uint _league_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="league_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint league_id
    {
      get { return _league_id; }
      set { _league_id = value; }
    }
    private string _league_name;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="league_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string league_name
    {
      get { return _league_name; }
      set { _league_name = value; }
    }
    private string _league_tag;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="league_tag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string league_tag
    {
      get { return _league_tag; }
      set { _league_tag = value; }
    }
    private int _color;
    /// <summary>
    /// color is signed, so a negative value is sign-extended and sent as a ten-byte varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="color", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int color
    {
      get { return _color; }
      set { _color = value; }
    }

    /// <summary>
    /// Returning null gives no store for unknown fields, so any tag other than 1 to 5 read from the
    /// wire is dropped.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return null; }
  }
  
}
