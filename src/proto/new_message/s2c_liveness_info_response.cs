/*
 * Reports active_value, cumulative_value and left_time as required signed ints. It also carries
 * three repeated fields: two uint lists and a list of LivenessInfo nested messages. left_time is
 * signed here, unlike the uint left_time in MP_BUFF and s2c_WorldBoss_State_response.
 */
namespace proto.new_message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="s2c_liveness_info_response")]
  public class s2c_liveness_info_response : global::ProtoBuf.IExtensible
  {
    public s2c_liveness_info_response() {}
    
    private int _active_value;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="active_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int active_value
    {
      get { return _active_value; }
      set { _active_value = value; }
    }
    private int _cumulative_value;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="cumulative_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cumulative_value
    {
      get { return _cumulative_value; }
      set { _cumulative_value = value; }
    }
    /// <summary>
    /// Being signed, a negative left_time is accepted and encoded as ten bytes.
    /// </summary>
    private int _left_time;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="left_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int left_time
    {
      get { return _left_time; }
      set { _left_time = value; }
    }
    /// <summary>
    /// Not packed, so each uint is written with its own tag 4 key. A list holding 1, 2 and 3
    /// therefore takes six bytes: one key byte and one value byte per entry.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _day_reward_list = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(4, Name="day_reward_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> day_reward_list
    {
      get { return _day_reward_list; }
    }

    /// <summary>
    /// Same unpacked layout under tag 5; the list is created here and only appended to on read, so
    /// merging into an existing instance keeps its old entries.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _cumulative_reward = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(5, Name="cumulative_reward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> cumulative_reward
    {
      get { return _cumulative_reward; }
    }

    /// <summary>
    /// Each LivenessInfo is written as a length-delimited entry under tag 6; an empty list writes
    /// nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<LivenessInfo> _liveness_list = new global::System.Collections.Generic.List<LivenessInfo>();
    [global::ProtoBuf.ProtoMember(6, Name="liveness_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<LivenessInfo> liveness_list
    {
      get { return _liveness_list; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return null; }
  }
  
}
