/// <summary>
/// Kinds of timed queues of a castle (one TimeQueueData per value) and of the progress bars.
/// </summary>
public enum TimeQueueType
{
    None = 0,
    Building,
    Delete_Build,
    Develop,
    Troop,
    Trap,
    Equip,
    Recover_Troop,
    Recover_Trap,
    Recover_Popu,
    Recruit_Army,
    UnlockLand,
    Change_Race,
    March,
    Population,
    Follow_System,
    Policy,
    Vip_Exp,
    Daily_Task_Speed_Up,
    League_Task_Speed_Up,
    Vip_Task_Speed_Up,
    Mission_Daily,
    Mission_Allia,
    Mission_VIP,
}
