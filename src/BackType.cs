/// <summary>
/// Where an ECoreEventType.Back event goes back to.
/// </summary>
public enum BackType
{
    Prev,   //上一个界面
}
