/// <summary>
/// A tribe ground defending in an alliance fight.
/// </summary>
public class Tribe_GroundInfo
{
    public int cfg_id;
    public int kingdom_id;
    public int posx;
    public int posy;

    public Tribe_GroundInfo(int cfgId, int kingdomId, int x, int y)
    {
        cfg_id = cfgId;
        kingdom_id = kingdomId;
        posx = x;
        posy = y;
    }
}
