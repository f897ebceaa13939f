/// <summary>
/// A mass attack on the attacking side of an alliance fight, with the castle that leads it.
/// </summary>
public class Mass_B_Info
{
    public uint mass_id;
    public uint mass_state;
    public string userName;
    public string league_flag;
    public uint kingID;
    public int gridX;
    public int gridY;
    public int total_time;
    public int left_time;
    public uint allow_army;
    public uint cur_army;

    public Mass_B_Info(uint massId, uint massState, string name, string leagueFlag, uint kingId, int x, int y, int totalTime, int leftTime, uint allowArmy, uint curArmy)
    {
        mass_id = massId;
        mass_state = massState;
        userName = name;
        league_flag = leagueFlag;
        kingID = kingId;
        gridX = x;
        gridY = y;
        total_time = totalTime;
        left_time = leftTime;
        allow_army = allowArmy;
        cur_army = curArmy;
    }
}
