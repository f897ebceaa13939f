/// <summary>
/// None is 0, so a default value means no entry point.
/// </summary>
public enum JoinAlliancePopEntry
{
    None        = 0,
    Alliance    = 1,// 联盟入口
    ChatSystem  = 2,// 聊天系统
    MainMenu    = 3,// 主界面
}
