/// <summary>
/// Values 0 and 1.
/// </summary>
public enum MassItemType
{
    AddMarchSpeed   = 0,    //加快行军
    AdvanceAttack   = 1,    //提前出征
}
