/// <summary>
/// Which world-map action a WordPopInfo explains. Gather is the default.
/// </summary>
public enum WordPopType
{
    Gather,
    AttackBarbare,
    AttackMonster,
}
