/*
 * Replies with error_code at tag 1, then the reward_type and reward_id that
 * c2s_get_liveness_reward_request holds at tags 1 and 2, here shifted to tags 2 and 3.
 */
namespace proto.new_message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="s2c_get_liveness_reward_response")]
  public class s2c_get_liveness_reward_response : global::ProtoBuf.IExtensible
  {
    public s2c_get_liveness_reward_response() {}
    
    private int _error_code;
    /// <summary>
    /// error_code is a signed int here, unlike the unsigned error field in the magic point and map
    /// area responses.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int error_code
    {
      get { return _error_code; }
      set { _error_code = value; }
    }
    private int _reward_type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="reward_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int reward_type
    {
      get { return _reward_type; }
      set { _reward_type = value; }
    }
    private uint _reward_id;
    /// <summary>
    /// reward_id keeps the same unsigned type as in the request, so a value read from one can be
    /// assigned to the other without conversion.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="reward_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint reward_id
    {
      get { return _reward_id; }
      set { _reward_id = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return null; }
  }
  
}
