using System.Collections.Generic;

/// <summary>
/// Troops one player has stationed in the castle as aid.
/// </summary>
public class Player_AidArmy
{
    public string player_name;
    public int arrived_time;
    public int league_Rank;
    public int Total_Num;
    public List<Army_Info> aid_list;

    public Player_AidArmy(string name, int arrivedTime, int rank)
    {
        player_name = name;
        arrived_time = arrivedTime;
        league_Rank = rank;
    }
}
