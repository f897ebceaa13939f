using System;

/// <summary>
/// One item stack owned by the player, with its ID, category and count. A new instance defaults to
/// the SpeedUp_build type with a count of 0.
/// </summary>
public class UserItemInfo
{
    public UserItemInfo()
    {
        ID = string.Empty;
        Num = 0;
        Type = ItemType.SpeedUp_build;
    }

    /// <summary>
    /// 道具唯一标识
    /// </summary>
    public string ID { get; set; }
    /// <summary>
    /// 道具类别
    /// </summary>
    public ItemType Type { get; set; }
    /// <summary>
    /// 道具数量
    /// </summary>
    public int Num { get; set; }
}
