/// <summary>
/// Snapshot of one player in a mass. It combines the player's identity and alliance flag, their
/// kingdom, their map grid position, and the id of the city being massed against.
/// </summary>
public struct MassRoleInfo
{
    // 玩家名
    public string           name;

    // 玩家城市名
    public string           cityName;

    // 联盟旗帜
    public string           leagueFlag;

    // 玩家ID
    public ulong            userId;

    // 玩家所在王国ID
    public int              kingdom;

    // 玩家城市坐标
    public int              gridX;
    public int              gridY;

    // 被集结方的城市ID
    public uint             cityId;     
}
