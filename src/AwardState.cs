/// <summary>
/// State of a seven-day goal award: 1 can be claimed, 2 already claimed.
/// </summary>
public enum AwardState
{
    alreadyGet = 2,
}
