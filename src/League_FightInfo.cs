/// <summary>
/// One fight of the alliance. Only the attacker and defender slots the server sent are set.
/// </summary>
public class League_FightInfo
{
    public int fight_type;
    public int left_time;
    public int init_time;
    public Player_FightInfo player_attacker;
    public Mass_B_Info mass_attacker;
    public Player_FightInfo player_defender;
    public League_CastleFightInfo lcastle_defender;
    public Tribe_GroundInfo tribe_defender;
    public Magic_NetInfo Net_defender;

    public League_FightInfo(int fightType, int leftTime, int initTime)
    {
        fight_type = fightType;
        left_time = leftTime;
        init_time = initTime;
    }
}
