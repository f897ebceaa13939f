/// <summary>
/// A magic zone node defending in an alliance fight; position and name come from its
/// map_zone_node row.
/// </summary>
public class Magic_NetInfo
{
    public int id;
    public int kingdom_id;
    public string league_tag;
    public int PosX;
    public int PosY;
    public string _name;

    public Magic_NetInfo(int cfgId, int kingdomId, string leagueTag)
    {
        id = cfgId;
        kingdom_id = kingdomId;
        league_tag = leagueTag;
    }
}
