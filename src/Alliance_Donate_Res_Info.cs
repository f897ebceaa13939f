using System.Collections.Generic;

/// <summary>
/// What the donate screens show: the march to the alliance castle, the tax and cap, and the
/// resource prices (food, wood, stone, iron; current and next). _id and _min_Donate are the
/// resource the player picked on the donate screen and its minimum.
/// </summary>
public class Alliance_Donate_Res_Info
{
    public int march_time;
    public uint target_kingdom;
    public int target_grid_x;
    public int target_grid_y;
    public int march_type;

    public int res_Tax;             // /10000
    public long res_max;
    public int price_update_ltime;  //价格刷新剩余秒数
    public float gameRunTime;       //收到时的 Time.time
    public List<Floats_TDB> price_info;

    public uint _id;
    public int _min_Donate;
}
