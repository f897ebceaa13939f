/// <summary>
/// Waiting is 0, so a default value means waiting.
/// </summary>
public enum MassMarchType
{
    Warting = 0,    //等待
    GoMarch = 1,    //立刻出征
}
