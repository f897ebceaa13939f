/// <summary>
/// reward_opr of s2c_get_reward_info_response. 1 is the reward of a building's land (mProgressBar
/// asks with 1 and the land id).
/// </summary>
public enum REWARD_TYPE
{
    BUILD_ADD_DURA = 1,
    BUILD_UPGRADE = 2,
    PVE_REWARD = 3,
}
