/*
 * Returns only a list of OrderPlayerData stored under tag 4; no tags 1 to 3 are declared, so
 * protobuf-net drops any such fields on read.
 */
namespace proto.new_message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="s2c_WorldBoss_Order_response")]
  public class s2c_WorldBoss_Order_response : global::ProtoBuf.IExtensible
  {
    public s2c_WorldBoss_Order_response() {}
    /// <summary>
    /// The list is never null, and with no entries nothing is written for tag 4.
    /// </summary>
    private readonly global::System.Collections.Generic.List<OrderPlayerData> _player_order_list = new global::System.Collections.Generic.List<OrderPlayerData>();
    [global::ProtoBuf.ProtoMember(4, Name="player_order_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<OrderPlayerData> player_order_list
    {
      get { return _player_order_list; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return null; }
  }
  
}
