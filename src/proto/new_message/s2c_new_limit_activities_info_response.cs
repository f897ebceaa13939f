/*
 * Wraps one LimitActivitiesInfo under tag 1, where s2c_limit_activities_info_response holds a list
 * of the same type.
 */
namespace proto.new_message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="s2c_new_limit_activities_info_response")]
  public class s2c_new_limit_activities_info_response : global::ProtoBuf.IExtensible
  {
    public s2c_new_limit_activities_info_response() {}
    
    private LimitActivitiesInfo _activities_data;
    /// <summary>
    /// The field is required but starts null; this class creates no instance for it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="activities_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public LimitActivitiesInfo activities_data
    {
      get { return _activities_data; }
      set { _activities_data = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return null; }
  }
  
}
