/*
 * Pairs ma_id with left_time as a two-field protobuf-net message, nested as array_info in
 * s2c_get_magic_point_info_response.
 */
namespace proto.new_message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MagicArray")]
  public class MagicArray : global::ProtoBuf.IExtensible
  {
    public MagicArray() {}
    
    private uint _ma_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="ma_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint ma_id
    {
      get { return _ma_id; }
      set { _ma_id = value; }
    }
    private uint _left_time;
    /// <summary>
    /// Both fields are required, so left_time is written as a one-byte varint even when it is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="left_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint left_time
    {
      get { return _left_time; }
      set { _left_time = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return null; }
  }
  
}
