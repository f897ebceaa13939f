/*
 * Replies with error_code at tag 1, followed by first_pay_index and first_pay_state.
 * s2c_first_recharge_info_response carries that pair at tags 1 and 2, so neither message decodes
 * correctly with the other's type.
 */
namespace proto.new_message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="s2c_first_recharge_reward_response")]
  public class s2c_first_recharge_reward_response : global::ProtoBuf.IExtensible
  {
    public s2c_first_recharge_reward_response() {}
    
    private int _error_code;
    /// <summary>
    /// error_code is required and written even when 0; this class gives no meaning to its values.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int error_code
    {
      get { return _error_code; }
      set { _error_code = value; }
    }
    private int _first_pay_index;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="first_pay_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int first_pay_index
    {
      get { return _first_pay_index; }
      set { _first_pay_index = value; }
    }
    private int _first_pay_state;
    /// <summary>
    /// first_pay_state moves to tag 3 here, so a reader must use this type and not the info
    /// response to find it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="first_pay_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int first_pay_state
    {
      get { return _first_pay_state; }
      set { _first_pay_state = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return null; }
  }
  
}
