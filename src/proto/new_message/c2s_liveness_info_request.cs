/*
 * Empty request message whose encoded body has no bytes; only the message type distinguishes it.
 */
namespace proto.new_message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="c2s_liveness_info_request")]
  public class c2s_liveness_info_request : global::ProtoBuf.IExtensible
  {
    public c2s_liveness_info_request() {}
    
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return null; }
  }
  
}
