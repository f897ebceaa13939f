/*
 * Request message with no fields, so its serialized body is empty and only the message type itself
 * carries meaning.
 */
namespace proto.new_message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="c2s_WorldBoss_Order_request")]
  public class c2s_WorldBoss_Order_request : global::ProtoBuf.IExtensible
  {
    public c2s_WorldBoss_Order_request() {}
    
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return null; }
  }
  
}
