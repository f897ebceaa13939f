/// <summary>
/// Top is 0, so a default value means the top position.
/// </summary>
public enum NotifyPos
{
    Top = 0,    // 顶部通知
    Middle = 1, // 中部通知
    Bottom = 2  // 底部通知
}
