/// <summary>
/// Rule popup selector with values numbered from zero.
/// </summary>
public enum RulePopType
{
    AllianceDonate      = 0,    //联盟贡献值规则
    AllianceWeekRank    = 1,    //联盟周排行规则
}
