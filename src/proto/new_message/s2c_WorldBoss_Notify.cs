/*
 * Carries notify_type, two strings, three signed counters and a list of OrderPlayerData as a
 * protobuf-net message. Tags 1 to 6 are required single fields and tag 7 is a repeated nested
 * message. s2c_WorldBoss_Order_response carries the same list type under tag 4.
 */
namespace proto.new_message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="s2c_WorldBoss_Notify")]
  public class s2c_WorldBoss_Notify : global::ProtoBuf.IExtensible
  {
    public s2c_WorldBoss_Notify() {}
    
    private int _notify_type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="notify_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int notify_type
    {
      get { return _notify_type; }
      set { _notify_type = value; }
    }
    private string _data;
    /// <summary>
    /// data and key are sent as length-prefixed UTF-8 strings; both start as null and this class
    /// gives them no default.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string data
    {
      get { return _data; }
      set { _data = value; }
    }
    private string _key;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="key", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string key
    {
      get { return _key; }
      set { _key = value; }
    }
    private int _speed;
    /// <summary>
    /// speed, times and interval are signed, so any negative value among them goes out as a
    /// ten-byte varint, while a value such as 5 takes one byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="speed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int speed
    {
      get { return _speed; }
      set { _speed = value; }
    }
    private int _times;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int times
    {
      get { return _times; }
      set { _times = value; }
    }
    private int _interval;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name="interval", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int interval
    {
      get { return _interval; }
      set { _interval = value; }
    }
    /// <summary>
    /// Readonly and created here, so it is never null. Each OrderPlayerData is written as its own
    /// length-delimited tag 7 entry, and reading appends entries to this list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<OrderPlayerData> _player_order_list = new global::System.Collections.Generic.List<OrderPlayerData>();
    [global::ProtoBuf.ProtoMember(7, Name="player_order_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<OrderPlayerData> player_order_list
    {
      get { return _player_order_list; }
    }
  

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return null; }
  }
  
}
