/*
 * Sends one required signed first_pay_index; the same field name sits at tag 1 in
 * s2c_first_recharge_info_response and at tag 2 in s2c_first_recharge_reward_response.
 */
namespace proto.new_message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="c2s_first_recharge_reward_request")]
  public class c2s_first_recharge_reward_request : global::ProtoBuf.IExtensible
  {
    public c2s_first_recharge_reward_request() {}
    
    private int _first_pay_index;
    /// <summary>
    /// A negative index would be sent as a ten-byte varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="first_pay_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int first_pay_index
    {
      get { return _first_pay_index; }
      set { _first_pay_index = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return null; }
  }
  
}
