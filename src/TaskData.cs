/// <summary>
/// cipherId is 0 or 1, marking whether a cipher box is present.
/// </summary>
public struct TaskData
{
    // 任务ID
    public uint taskId;

    // 任务状态
    public uint taskState;

    // 任务奖励
    public string reward;

    // 任务明细
    public string specialReward;

    // 总时间
    public int totalTime;

    // 剩余时间
    public int leftTime;

    // 是否有密码箱 0 1
    public uint cipherId;

    // 任务英雄ID
    public uint heroId;

    // 药水浓度
    public int quality;
}
