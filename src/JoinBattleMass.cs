/// <summary>
/// A pair of signed integers describing one item offered when joining a battle mass.
/// </summary>
public struct JoinBattleMass
{
    public int itemId;                  // 物品ID
	public int userItemNum;             // 玩家道具数量
}
