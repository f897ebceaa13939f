/*
 * Returns a list of LimitActivitiesInfo at tag 1 as its only field;
 * s2c_new_limit_activities_info_response carries a single LimitActivitiesInfo instead.
 */
namespace proto.new_message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="s2c_limit_activities_info_response")]
  public class s2c_limit_activities_info_response : global::ProtoBuf.IExtensible
  {
    public s2c_limit_activities_info_response() {}
    /// <summary>
    /// Readonly and created here, so it is never null; each element is written as a separate
    /// length-delimited tag 1 entry.
    /// </summary>
    private readonly global::System.Collections.Generic.List<LimitActivitiesInfo> _activities_list = new global::System.Collections.Generic.List<LimitActivitiesInfo>();
    [global::ProtoBuf.ProtoMember(1, Name="activities_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<LimitActivitiesInfo> activities_list
    {
      get { return _activities_list; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return null; }
  }
  
}
