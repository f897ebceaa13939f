/*
 * Replies with a signed error_code at tag 1, followed by day and goal as required uints at tags 2
 * and 3.
 */
namespace proto.new_message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="s2c_seven_days_goal_get_response")]
  public class s2c_seven_days_goal_get_response : global::ProtoBuf.IExtensible
  {
    public s2c_seven_days_goal_get_response() {}
    
    private int _error_code;
    /// <summary>
    /// error_code is written even when 0; negative codes are sign-extended to ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int error_code
    {
      get { return _error_code; }
      set { _error_code = value; }
    }
    private uint _day;
    /// <summary>
    /// day and goal are unsigned varints; for example day = 7 encodes as one byte after its key,
    /// and goal = 200 as two bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="day", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint day
    {
      get { return _day; }
      set { _day = value; }
    }
    private uint _goal;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="goal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint goal
    {
      get { return _goal; }
      set { _goal = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return null; }
  }
  
}
