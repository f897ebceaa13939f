/// <summary>
/// Ranking categories: none at 0, world boss at 1 and global ranking at 2.
/// </summary>
public enum RankType
{
    None = 0,
    WorldBoss = 1,
    GlobalRanking = 2,
}
