/// <summary>
/// Two reward kinds: item at 0 and resource at 1.
/// </summary>
public enum RewardType
{
    Item            = 0,
    Res             = 1,
};
