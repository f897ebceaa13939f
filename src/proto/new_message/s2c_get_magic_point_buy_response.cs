/*
 * Reply with error, item_id and item_count, all required uints. item_id and item_count sit at the
 * same tags 2 and 3 as in c2s_get_magic_point_buy_request.
 */
namespace proto.new_message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="s2c_get_magic_point_buy_response")]
  public class s2c_get_magic_point_buy_response : global::ProtoBuf.IExtensible
  {
    public s2c_get_magic_point_buy_response() {}
    
    private uint _error;
    /// <summary>
    /// error is unsigned, unlike the signed error_code of the recharge and liveness responses, so
    /// no negative error value can be carried.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint error
    {
      get { return _error; }
      set { _error = value; }
    }
    private uint _item_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint item_id
    {
      get { return _item_id; }
      set { _item_id = value; }
    }
    private uint _item_count;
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
