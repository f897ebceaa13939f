/// <summary>
/// Backpack is 0, so a default value means the backpack.
/// </summary>
public enum OpenItemType
{
    Backpack = 0,           // 背包
    Shop = 1,               // 商店
}
