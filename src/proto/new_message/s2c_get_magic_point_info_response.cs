/*
 * Gathers the state of one area into one protobuf-net message. It holds four required uints
 * (error, area_id, state, time), followed by four required nested messages at tags 5 to 8:
 * MagicLeague, MP_BUFF, MagicArray and MagicGoods. Each nested field starts null, and this class
 * creates none of them.
 */
namespace proto.new_message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="s2c_get_magic_point_info_response")]
  public class s2c_get_magic_point_info_response : global::ProtoBuf.IExtensible
  {
    public s2c_get_magic_point_info_response() {}
    
    private uint _error;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint error
    {
      get { return _error; }
      set { _error = value; }
    }
    private uint _area_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="area_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint area_id
    {
      get { return _area_id; }
      set { _area_id = value; }
    }
    private uint _state;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint state
    {
      get { return _state; }
      set { _state = value; }
    }
    private uint _time;
    /// <summary>
    /// time is an unsigned varint written on every serialize; a value of 200 takes two bytes after
    /// its key.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint time
    {
      get { return _time; }
      set { _time = value; }
    }
    private MagicLeague _league_info;
    /// <summary>
    /// A MagicLeague with only league_id set writes just its tag 1 inside this tag 5 entry, because
    /// its optional fields at their defaults are omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="league_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public MagicLeague league_info
    {
      get { return _league_info; }
      set { _league_info = value; }
    }
    private MP_BUFF _buff_info;
    /// <summary>
    /// buff_info carries its own bufflist; when that list is empty, the nested body holds only
    /// left_time.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name="buff_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public MP_BUFF buff_info
    {
      get { return _buff_info; }
      set { _buff_info = value; }
    }
    private MagicArray _array_info;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name="array_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public MagicArray array_info
    {
      get { return _array_info; }
      set { _array_info = value; }
    }
    private MagicGoods _goods_info;
    /// <summary>
    /// goods_info is the last nested field, at tag 8, and like the others starts null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name="goods_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public MagicGoods goods_info
    {
      get { return _goods_info; }
      set { _goods_info = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return null; }
  }
  
}
