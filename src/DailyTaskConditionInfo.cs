/*
 * Holds one day_task_condition row as a liveness task. The constructor reads fixed column names,
 * localizes the name and parses the numeric columns. The caller fills CurrentCount afterwards from
 * server progress.
 */
using System.Collections.Generic;

public class DailyTaskConditionInfo
{
    public uint Id;

    //完成值进度
    public bool IsComplete
    {
        get
        {
            // Only exact equality counts, so a count above MaxCount is not complete.
            return CurrentCount == MaxCount;
        }
    }
    public string Name { get; private set; }
    public string Icon { get; private set; }
    public int Value { get; private set; }
    public int Reward { get; private set; }
    public int CurrentCount { get; set; }
    public int MaxCount { get; private set; }
    public int NeedLevel { get; private set; }
    public int SortId { get; private set; }
    public string Reverse1 { get; private set; }
    public string Reverse2 { get; private set; }
    public string Reverse3 { get; private set; }
    public string Reverse4 { get; private set; }
    /// <summary>
    /// A missing column throws KeyNotFoundException, and non-numeric text in a parsed column throws
    /// FormatException.
    /// </summary>
    public DailyTaskConditionInfo(uint id, Dictionary<string, string> dic)
    {
        Id = id;
        Name = I18N.T(dic["key"]);
        Icon = dic["icon"];
        Value = int.Parse(dic["num"]);
        Reward = int.Parse(dic["reword"]);
        MaxCount = int.Parse(dic["precondition"]);
        NeedLevel = int.Parse(dic["need_level"]);
        SortId = int.Parse(dic["sequence"]);
        Reverse1 = dic["condition0"];
        Reverse2 = dic["condition1"];
        Reverse3 = dic["condition2"];
        Reverse4 = dic["condition3"]; 
    }
}
