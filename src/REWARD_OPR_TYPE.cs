/// <summary>
/// What a reward screen is for (RewardUIData.rOprType).
/// </summary>
public enum REWARD_OPR_TYPE
{
    USER_UPGRADE = 1,
    CITY_UPGRADE = 2,
    PVE_REWARD = 3,
}
