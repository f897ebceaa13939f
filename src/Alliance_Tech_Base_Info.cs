using System.Collections.Generic;

/// <summary>
/// The alliance target tech, the system techs on offer and the time of their next refresh.
/// </summary>
public class Alliance_Tech_Base_Info
{
    public int _refresh_time;
    public Alliance_Reas_Item_Info _Targert_Tech;
    public List<Alliance_Reas_Item_Info> lis_sys_tech;
}
