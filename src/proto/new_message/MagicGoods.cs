/*
 * Pairs goods with a contribution value as a protobuf-net message nested as goods_info in
 * s2c_get_magic_point_info_response.
 */
namespace proto.new_message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MagicGoods")]
  public class MagicGoods : global::ProtoBuf.IExtensible
  {
    public MagicGoods() {}
    
    private uint _goods;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="goods", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint goods
    {
      get { return _goods; }
      set { _goods = value; }
    }
    private uint _contribution;
    /// <summary>
    /// contribution is unsigned, so it cannot carry a negative amount, and it is sent as a varint
    /// on every write because the field is required.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="contribution", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint contribution
    {
      get { return _contribution; }
      set { _contribution = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return null; }
  }
  
}
