/// <summary>
/// Payload of event EID_Up_Limit_Activit_State for the limited-activity button: INIT shows it
/// with the red tip, IsSign (3, sent once every activity has been seen) without the tip, IsRank (4,
/// which also closes the activity centre) hides it.
/// </summary>
public enum activities_state
{
    TYPE_INIT_ACTIVITIES = 1,
    IsSign = 3,
    IsRank = 4,
}
