/// <summary>
/// Alert of event EID_SetAlert (207) on the main menu: none hides the alarm; the incoming-attack
/// alerts show the attack alarm; the activity alerts show the activity alarm.
/// </summary>
public enum EAlertType
{
    None = 0,
    GodwillStart = 1,
    GodwillArrive = 2,
    GodwillRetreat = 3,
    ActOpenRemind = 4,
    ActStart = 5,
}
