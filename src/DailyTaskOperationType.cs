/// <summary>
/// Daily task operations carried in OperationTaskData: making a task, or collecting its reward.
/// </summary>
public enum DailyTaskOperationType
{
    MakeTask        = 1,
    GetReward       = 2,
}
