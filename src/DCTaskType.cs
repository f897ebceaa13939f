public enum DCTaskType
{
    /// <summary>
    /// Values run from 1 to 6 with no gaps.
    /// </summary>
    DC_GuideLine = 1, //引导任务
    DC_MainLine = 2, //主线任务
    DC_BranchLine = 3, //支线任务
    DC_Daily = 4, //日常任务
    DC_Activity = 5, //活动任务
    DC_Other = 6, //其他任务
}
