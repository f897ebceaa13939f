/// <summary>
/// Kingdom state from KindomInfo.state; 1 is a kingdom that can be entered.
/// </summary>
public enum KingdomState
{
    createnomarl = 1,
}
