/// <summary>
/// Two report modes: default, numbered 1, and after login, numbered 2.
/// </summary>
public enum DCReportMode
{
    DC_DEFAULT = 1,
    DC_AFTER_LOGIN = 2,
}
