/*
 * Carries zone_id, item_id and item_count as three required unsigned fields.
 * s2c_get_magic_point_buy_response holds item_id and item_count at the same tags 2 and 3, but puts
 * error at tag 1 where this message has zone_id.
 */
namespace proto.new_message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="c2s_get_magic_point_buy_request")]
  public class c2s_get_magic_point_buy_request : global::ProtoBuf.IExtensible
  {
    public c2s_get_magic_point_buy_request() {}
    
    private uint _zone_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="zone_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint zone_id
    {
      get { return _zone_id; }
      set { _zone_id = value; }
    }
    private uint _item_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint item_id
    {
      get { return _item_id; }
      set { _item_id = value; }
    }
    private uint _item_count;
    /// <summary>
    /// item_count is a uint, so it cannot be negative, and a count of 0 is still written because
    /// the field is required.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="item_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint item_count
    {
      get { return _item_count; }
      set { _item_count = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return null; }
  }
  
}
