/*
 * Reports state, left_time, gridX, gridY, bossID, rank and score as seven required protobuf-net
 * fields at tags 1 to 7. left_time is the only unsigned field; the rest are signed ints, and every
 * one is written on each serialize, even at 0.
 */
namespace proto.new_message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="s2c_WorldBoss_State_response")]
  public class s2c_WorldBoss_State_response : global::ProtoBuf.IExtensible
  {
    public s2c_WorldBoss_State_response() {}
    
    private int _state;
    /// <summary>
    /// state is a signed int here, while s2c_get_magic_point_info_response uses a uint state at tag
    /// 3, so values are not shared between the two types.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    private uint _left_time;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="left_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint left_time
    {
      get { return _left_time; }
      set { _left_time = value; }
    }
    private int _gridX;
    /// <summary>
    /// gridX and gridY are signed, so negative coordinates can be sent; for example gridX = 1 takes
    /// one byte as a varint, while gridX = -1 is sign-extended to ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="gridX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gridX
    {
      get { return _gridX; }
      set { _gridX = value; }
    }
    private int _gridY;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="gridY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gridY
    {
      get { return _gridY; }
      set { _gridY = value; }
    }
    private int _bossID;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="bossID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bossID
    {
      get { return _bossID; }
      set { _bossID = value; }
    }
    private int _rank;
    /// <summary>
    /// rank is required, so a rank of 0 is still sent on the wire; score at tag 7 follows the same
    /// rule.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name="rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rank
    {
      get { return _rank; }
      set { _rank = value; }
    }
    private int _score;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name="score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int score
    {
      get { return _score; }
      set { _score = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return null; }
  }
  
}
