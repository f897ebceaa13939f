/// <summary>
/// Loading stages reported through UIMgr.SetLodingPlayStart, in the order a normal start reaches them.
/// </summary>
public enum lodingState
{
    UILoadDone = 0,
    ConfigLoadDone = 1,
    ConnectServier = 2,
    DataLoadDone = 3,
    CityLoadDone = 4,
    KingdomLoadDone = 5,
}
