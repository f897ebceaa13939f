/*
 * Declares no fields; serializing it produces an empty body, so the choice of message type is the
 * whole request.
 */
namespace proto.new_message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="c2s_WorldBoss_State_request")]
  public class c2s_WorldBoss_State_request : global::ProtoBuf.IExtensible
  {
    public c2s_WorldBoss_State_request() {}
    
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return null; }
  }
  
}
