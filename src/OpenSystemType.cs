/// <summary>
/// System is 0, so a default value means the system.
/// </summary>
public enum OpenSystemType 
{
    System = 0,           // 系统
    Research = 1,         // 研究院
}
