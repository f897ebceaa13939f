/// <summary>
/// One row of the hostile or friendly alliance list, copied from EnemyLeagueInfo; the flag is
/// set after construction.
/// </summary>
public class Enemy_LeagueInfo
{
    public uint league_id;
    public string league_name;
    public string league_tag;
    public int league_lv;
    public int leaguecastle_x;
    public int leaguecastle_y;
    public int kingdom_id;
    public int league_power;
    public int league_language;
    public int protocol_state;      //0 敌对 1 提议宣战 2 和平请求 3 和平 4 盟友 5 结盟请求
    public string protocol_content;
    /// <summary>
    /// Not among the constructor's arguments, so it stays null until the caller assigns it.
    /// </summary>
    public LeagueFlagInfo league_flag;

    /// <summary>
    /// Copies each argument into the field of the same name. protocol_state keeps the numbering
    /// listed beside that field.
    /// </summary>
    public Enemy_LeagueInfo(uint _league_id, string _league_name, string _league_tag, int _league_lv, int _leaguecastle_x, int _leaguecastle_y,
        int _kingdom_id, int _league_power, int _league_language, int _protocol_state, string _protocol_content)
    {
        league_id = _league_id;
        league_name = _league_name;
        league_tag = _league_tag;
        league_lv = _league_lv;
        leaguecastle_x = _leaguecastle_x;
        leaguecastle_y = _leaguecastle_y;
        kingdom_id = _kingdom_id;
        league_power = _league_power;
        league_language = _league_language;
        protocol_state = _protocol_state;
        protocol_content = _protocol_content;
    }
}
