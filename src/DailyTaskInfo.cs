/*
 * Holds one reward box row: its key, the active value it needs, its reward text and its box type.
 */
using System.Collections.Generic;

public class DailyTaskInfo
{
    public uint Id;
    public int NeedNum;
    public string ItemJson;
    public int Type;//1是日活跃宝箱，2是活跃值奖励
    public DailyTaskInfo(uint id, int type, Dictionary<string, string> line)
    {
        Id = id;
        NeedNum = int.Parse(line["need_num"]);
        ItemJson = line["reward"];
        Type = type;
    }
}
