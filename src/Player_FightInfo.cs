/// <summary>
/// A player on one side of an alliance fight.
/// </summary>
public class Player_FightInfo
{
    public string player_name;
    public int icon_id;
    public string league_tag;
    public int kingdom_id;
    public int posx;
    public int posy;

    public Player_FightInfo(string playerName, int iconId, string leagueTag, int kingdomId, int x, int y)
    {
        player_name = playerName;
        icon_id = iconId;
        league_tag = leagueTag;
        kingdom_id = kingdomId;
        posx = x;
        posy = y;
    }
}
