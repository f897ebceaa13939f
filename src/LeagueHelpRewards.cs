/// <summary>
/// Contribution earned by helping alliance members: the cap from the server config and what was
/// earned so far for time queues and for cards.
/// </summary>
public class LeagueHelpRewards
{
    public int MaxContribute;
    public int ScheduleContribute;
    public int MagicContribute;
}
