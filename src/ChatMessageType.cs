/// <summary>
/// Values start at 1, so 0 is not a valid channel.
/// </summary>
public enum ChatMessageType
{
    Alliance        = 1,    //联盟
    Kingdom         = 2,    //王国
    System          = 3,    //系统
    ViewWhisper     = 4,    //查看密语
}
