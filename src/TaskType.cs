/// <summary>
/// Values 1 to 3.
/// </summary>
public enum TaskType
{
    DailyTask = 1,          // 日常任务
    AllianceTask = 2,       // 联盟任务
    VipTask = 3,            // VIP任务
}
