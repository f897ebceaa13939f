using System.Collections.Generic;

/// <summary>
/// One reward screen: what it is for (a REWARD_OPR_TYPE), its value (level or id) and the rows.
/// </summary>
public class RewardUIData
{
    public int rOprType;
    public int rOprValue;
    public List<RewardItem> rItemList = new List<RewardItem>();

    public RewardUIData(int oprType)
    {
        rOprType = oprType;
    }
}
