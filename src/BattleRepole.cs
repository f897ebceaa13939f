/// <summary>
/// Rows of a battle report's army part; each value is the number of its "ui_report_" label key.
/// </summary>
public enum BattleRepole
{
    Total = 9,
    Wounded = 10,
    Lost = 11,
    Idle = 12,
    Trap_lost = 16,
    Population = 17,
    People_all = 18,
}
