/// <summary>
/// A row in a ranking list.
/// </summary>
public struct RankingData
{
    // 玩家名称
    public string playerName;

    // 玩家城市名称
    public string cityName;

    // 英雄名称
    public string heroName;

    // 联盟名称
    public string leagueName;

    // 联盟简称
    public string legueTag;

    // 头像
    public int playerIcon;

    // 击杀数，无用
    public long scores;

    // 联盟国旗
    public proto.new_message.league_flag_info leagueFlagInfo;
}
