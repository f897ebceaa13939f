/// <summary>
/// Basic display data for one hero.
/// </summary>
public class UserHeroInfo
{
    public UserHeroInfo()
    {
        HID = 0;
        HName = string.Empty;
        HLv = 0;
        HPic = string.Empty;
    }

    /// <summary>
    /// HID
    /// </summary>
    public int HID { get; set; }
    /// <summary>
    /// 英雄名字
    /// </summary>
    public string HName { get; set; }
    /// <summary>
    /// 英雄等级
    /// </summary>
    public int HLv { get; set; }
    /// <summary>
    /// 英雄头像
    /// </summary>
    public string HPic { get; set; }
}
