/// <summary>
/// itemType uses ItemMgr's own type enum.
/// </summary>
public struct TaskItemData
{
    // 奖励的物品ID
    public int itemId;
    // 物品数量
    public int itemNum;
    // 物品类型
    public ItemMgr.ItemType itemType;
}
