/*
 * Fieldless request; it serializes to an empty body, and any fields received with it are
 * discarded.
 */
namespace proto.new_message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="c2s_limit_activities_info_request")]
  public class c2s_limit_activities_info_request : global::ProtoBuf.IExtensible
  {
    public c2s_limit_activities_info_request() {}
    
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return null; }
  }
  
}
