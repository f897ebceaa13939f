/*
 * Carries a required reward_type and reward_id; s2c_get_liveness_reward_response returns the same
 * two fields at tags 2 and 3, after an error_code at tag 1.
 */
namespace proto.new_message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="c2s_get_liveness_reward_request")]
  public class c2s_get_liveness_reward_request : global::ProtoBuf.IExtensible
  {
    public c2s_get_liveness_reward_request() {}
    
    private int _reward_type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="reward_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int reward_type
    {
      get { return _reward_type; }
      set { _reward_type = value; }
    }
    private uint _reward_id;
    /// <summary>
    /// reward_id is unsigned while reward_type is signed, so only reward_type can hold a negative
    /// value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="reward_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint reward_id
    {
      get { return _reward_id; }
      set { _reward_id = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return null; }
  }
  
}
