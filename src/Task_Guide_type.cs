/// <summary>
/// The "type" column of task_empire: how a recommended task guides the player.
/// </summary>
public enum Task_Guide_type
{
    Find_Build = 1,
    Make_Thing,
    Train_Troop,
    Kill_Monster,
    Find_Target,
    DailyTask,
    Enter_ChatWorld,
    Account_Bind,
}
