/// <summary>
/// One alliance technology. tech_set_type marks it as the alliance target (1) or a system tech (2).
/// </summary>
public class Alliance_Reas_Item_Info
{
    public int id;
    public int _type;
    public int level;
    public int cur_Point;
    public int tech_status;
    public int reward_item;
    public int tech_set_type;

    public Alliance_Reas_Item_Info()
    {
    }

    public Alliance_Reas_Item_Info(int techId, int techType, int techLevel, int techPoint, int techStatus, int rewardItem)
    {
        id = techId;
        _type = techType;
        level = techLevel;
        cur_Point = techPoint;
        tech_status = techStatus;
        reward_item = rewardItem;
    }
}
