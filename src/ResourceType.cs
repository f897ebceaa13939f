/// <summary>
/// Backed by uint; 0 means alliance.
/// </summary>
public enum ResourceType : uint
{
    ResourceAlliance = 0,//联盟
    ResourceCity = 1,//个人
   
}
