/// <summary>
/// An alliance castle defending in an alliance fight.
/// </summary>
public class League_CastleFightInfo
{
    public string league_tag;
    public int kingdom_id;
    public int posx;
    public int posy;

    public League_CastleFightInfo(string leagueTag, int kingdomId, int x, int y)
    {
        league_tag = leagueTag;
        kingdom_id = kingdomId;
        posx = x;
        posy = y;
    }
}
