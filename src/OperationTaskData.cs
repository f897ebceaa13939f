/// <summary>
/// One task operation; leftTime is signed.
/// </summary>
public struct OperationTaskData
{
    // 任务类型
    public TaskType taskType;
    
    // 任务ID
    public uint taskId;

    // 操作类型
    public DailyTaskOperationType operationType;

    // 剩余时间
    public int leftTime;
}
