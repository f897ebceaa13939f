/*
 * Has no fields at all, so the encoded message is zero bytes long and the message type alone forms
 * the request.
 */
namespace proto.new_message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="c2s_get_map_area_info_request")]
  public class c2s_get_map_area_info_request : global::ProtoBuf.IExtensible
  {
    public c2s_get_map_area_info_request() {}
    
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return null; }
  }
  
}
