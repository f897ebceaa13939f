/// <summary>
/// Bonus amounts for one resource type, split by source, alongside an all_add field.
/// </summary>
public struct Res_Data
{
    public Res_Type type;
    public int tech_add;
    public int hero_add;
    public int system_add;
    public int race_add;
    public int itemBuff_add;
    public int vip_add;
    public int relics_add;
    public int all_add;
}
