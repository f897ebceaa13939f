/// <summary>
/// One row of a reward screen: a word, a city attribute or an item with its count.
/// </summary>
public class RewardItem
{
    public RewardItemType rType;
    public uint rItemId;
    public int rItemCount;
    public string rWordValue = string.Empty;
    public string iconName = string.Empty;
    public string des = string.Empty;
    public bool IsItem;

    public RewardItem(RewardItemType type)
    {
        rType = type;
    }

    /// <summary>
    /// From a reward_info of the server: its type is a RewardItemType value.
    /// </summary>
    public RewardItem(int type, uint id, int count)
    {
        rType = (RewardItemType)type;
        rItemId = id;
        rItemCount = count;
        IsItem = rType == RewardItemType.Item;
    }
}
