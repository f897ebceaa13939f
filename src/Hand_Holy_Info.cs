/// <summary>
/// Data for the relic carrying panel (UI_Holy_handlingPOP). m_Type: 0 is the player's own dig at the
/// tile, 1 is carried by the player or an ally, 2 by anyone else. The player fields are set for 1
/// and 2 only.
/// </summary>
public class Hand_Holy_Info
{
    public int m_Type;
    public uint Relic_Type_id;
    public int Relic_level;
    public int player_icon_id;
    public int player_level;
    public long palyer_strength;
    public string palyer_name;
    public string league_tag;
    public int left_time;
    public int total_time;
    public float hand_speed;
    public int cur_num;
    public int total_num;
}
