/// <summary>
/// One past war of the alliance, copied from HistoryWarInfo; the flag is set after construction.
/// </summary>
public class History_WarInfo
{
    public string league_name;
    public string league_tag;
    public int league_lv;
    public int league_power;
    public int league_language;
    public int result;      //0 和平 1 胜利 2 失败
    public int end_time;
    public LeagueFlagInfo league_flag;

    public History_WarInfo(string _league_name, string _league_tag, int _league_lv, int _league_power, int _league_language, int _result, int _end_time)
    {
        league_name = _league_name;
        league_tag = _league_tag;
        league_lv = _league_lv;
        league_power = _league_power;
        league_language = _league_language;
        result = _result;
        end_time = _end_time;
    }
}
