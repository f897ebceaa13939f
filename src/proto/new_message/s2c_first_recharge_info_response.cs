/*
 * Returns first_pay_index and first_pay_state as two required signed ints at tags 1 and 2.
 * s2c_first_recharge_reward_response carries the same pair at tags 2 and 3, behind an error_code.
 */
namespace proto.new_message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="s2c_first_recharge_info_response")]
  public class s2c_first_recharge_info_response : global::ProtoBuf.IExtensible
  {
    public s2c_first_recharge_info_response() {}
    
    private int _first_pay_index;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="first_pay_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int first_pay_index
    {
      get { return _first_pay_index; }
      set { _first_pay_index = value; }
    }
    private int _first_pay_state;
    /// <summary>
    /// A state of 0 is still written because the field is required; negative values take ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="first_pay_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int first_pay_state
    {
      get { return _first_pay_state; }
      set { _first_pay_state = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return null; }
  }
  
}
