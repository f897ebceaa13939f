/// <summary>
/// Reward kinds of c2s_get_reward_info_request.reward_ptr. Cmd_buildingLand is the reward for an
/// unlocked city land (mProgressBar sends 1 for the same reward).
/// </summary>
public static class GetRewardTypeCmd
{
    public const int Cmd_buildingLand = 1;
}
