/// <summary>
/// Population is the payload of the TimelyReward event; LevelMax is the city level (21, the top
/// one) from which the population bar is no longer shown.
/// </summary>
public enum TimelyRewardType
{
    Population = 0,
    LevelMax = 21,
}
