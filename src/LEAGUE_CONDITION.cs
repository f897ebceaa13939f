/// <summary>
/// Alliance thresholds.
/// </summary>
public enum LEAGUE_CONDITION
{
    CREATE = 6,     //创建联盟需要的玩家等级
}
