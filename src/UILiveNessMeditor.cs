/*
 * Keeps the player's liveness state in one shared instance. Each ParseFromResp call rebuilds the
 * level-filtered condition list and both box lists from config tables, then overwrites the values
 * and claimed-id lists from the server response. Boxes read this instance through
 * DailyBoxInfo.InitData, and claims are recorded locally through AddDayReward and
 * AddCumulativeReward. The three sorted lists are cleared and refilled rather than replaced, so
 * references already held to them see the new contents.
 */
using System.Collections.Generic;
using proto.new_message;

public class UILiveNessMeditor
{
    //用户的活跃状况
    public List<DailyTaskConditionInfo> SortedLivenessInfos { get; private set; }
    //已领取的每日活跃奖励
    public List<uint> DayRewardList { get; set; }
    //已领取的累计活跃奖励
    public List<uint> CumulativeReward { get; set; }
    //当日活跃值
    public int ActiveValue { get; set; }
    //累计活跃值
    public int CumulativeValue { get; set; }
    //累计活跃值剩余时间
    public int LeftTime { get; set; }

    public int MaxActivityTodayValue
    {
        get
        {
            // Only a positive value is cached; a zero result rereads the table on every call.
            if (_maxActivityTodayValue > 0)
            {
                return _maxActivityTodayValue;
            }
            List<int> keys = ConfigMgr.Instance.get_All_key("day_task");
            keys.Sort();
            // Uses need_num of the highest numeric key. Example: keys 3,1,2 sort to 1,2,3 and row
            // "3" is read. An empty table makes keys[Count - 1] throw.
            string str = ConfigMgr.Instance.getValue((keys[keys.Count - 1] + string.Empty), "need_num", "day_task", true);
            _maxActivityTodayValue = int.Parse(str);
            return _maxActivityTodayValue;
        }
    }

    public int MaxCumulativeActiveValue
    {
        get
        {
            // A fixed value; no table is read.
            return 610;
        }
    }
    public Vctor2 ItemMainArgs { get; set; }

    public List<DailyTaskInfo> SortedDailyTask { get; private set; }
    public List<DailyTaskInfo> SortedDailyTaskFund { get; private set; }

    /// <summary>
    /// A duplicate id is logged and rejected with false. Since DayRewardList is the response's list
    /// object, Add also changes that list.
    /// </summary>
    public bool AddDayReward(uint id)
    {
        if (DayRewardList.Contains(id))
        {
            Log.W("这个每日活跃奖励已经领取过:{0}", id);
            return false;
        }
        DayRewardList.Add(id);
        return true;
    }

    public bool AddCumulativeReward(uint id)
    {
        if (CumulativeReward.Contains(id))
        {
            Log.W("这个累计活跃奖励已经领取过:{0}", id);
            return false;
        }
        CumulativeReward.Add(id);
        return true;
    }

    /// <summary>
    /// Incomplete tasks sort before complete ones, and each group is ordered by ascending SortId.
    /// Example: complete A (SortId 1) against incomplete B (SortId 5) returns 1, so B comes first.
    /// </summary>
    public int Compare(DailyTaskConditionInfo itemFirst, DailyTaskConditionInfo itemSecond)
    {
        if (itemFirst.IsComplete && itemSecond.IsComplete)
        {
            return itemFirst.SortId.CompareTo(itemSecond.SortId);
        }
        if (itemFirst.IsComplete)
        {
            return 1;
        }
        if (itemSecond.IsComplete)
        {
            return -1;
        }
        return itemFirst.SortId.CompareTo(itemSecond.SortId);
    }

    //解析网络消息，根据表格数据对信息进行分类、排序
    public static UILiveNessMeditor ParseFromResp(s2c_liveness_info_response resp)
    {
        Log.D("UILiveNess UILiveNessMeditor.ParseFromResp");
        // The constructor is private, so this lazy creation is the only way an instance comes to
        // exist.
        if (_this == null)
        {
            _this = new UILiveNessMeditor();
        }
        Log.D("UILiveNess UILiveNessMeditor.ParseFromResp 读取表day_task_condition的信息");
        //活跃度的相关排序
        if (_this.SortedLivenessInfos == null)
        {
            _this.SortedLivenessInfos = new List<DailyTaskConditionInfo>();
        }
        _this.SortedLivenessInfos.Clear();
        List<int> keys = ConfigMgr.Instance.get_All_key("day_task_condition");
        keys.Sort();
        var table = ConfigMgr.Instance.getTable("day_task_condition");
        Dictionary<string, string> dic;
        for (int i = 0, count = keys.Count; i < count; i++)
        {
            dic = table[keys[i] + string.Empty];
            // Rows whose need_level is above the player's level are left out of the list entirely.
            if (int.Parse(dic["need_level"]) <= DataMgr.Instance.UserData.Level)
            {
                // Progress is matched by liveness_id; a task absent from the response keeps
                // CurrentCount 0.
                int index = resp.liveness_list.FindIndex(item =>
                {
                    return item.liveness_id == keys[i];
                });
                DailyTaskConditionInfo info = new DailyTaskConditionInfo((uint)keys[i], table[keys[i] + string.Empty]);
                if (index > -1)
                {
                    info.CurrentCount = resp.liveness_list[index].liveness_value;
                }
                _this.SortedLivenessInfos.Add(info);
            }
        }
        _this.SortedLivenessInfos.Sort(_this.Compare);

        //宝箱
        Log.D("UILiveNess UILiveNessMeditor.ParseFromResp 读取表day_task的信息");
        if (_this.SortedDailyTask == null)
        {
            _this.SortedDailyTask = new List<DailyTaskInfo>();
        }
        _this.SortedDailyTask.Clear();
        keys = ConfigMgr.Instance.get_All_key("day_task");
        keys.Sort();
        table = ConfigMgr.Instance.getTable("day_task");
        for (int i = 0, count = keys.Count; i < count; i++)
        {
            dic = table[keys[i] + string.Empty];
            // Boxes keep ascending key order, with type 1 for day_task and type 2 for
            // day_task_fund.
            _this.SortedDailyTask.Add(new DailyTaskInfo((uint)keys[i], 1, dic));
        }

        //累计
        Log.D("UILiveNess UILiveNessMeditor.ParseFromResp 读取表day_task_fund的信息");
        if (_this.SortedDailyTaskFund == null)
        {
            _this.SortedDailyTaskFund = new List<DailyTaskInfo>();
        }
        _this.SortedDailyTaskFund.Clear();
        keys = ConfigMgr.Instance.get_All_key("day_task_fund");
        keys.Sort();
        table = ConfigMgr.Instance.getTable("day_task_fund");
        for (int i = 0, count = keys.Count; i < count; i++)
        {
            dic = table[keys[i] + string.Empty];
            _this.SortedDailyTaskFund.Add(new DailyTaskInfo((uint)keys[i], 2, dic));
        }

        // The claimed lists are replaced by the response's own list objects, not copied.
        _this.DayRewardList = resp.day_reward_list;
        _this.CumulativeReward = resp.cumulative_reward;
        _this.ActiveValue = resp.active_value;
        _this.CumulativeValue = resp.cumulative_value;
        _this.LeftTime = resp.left_time;
        return _this;
    }

    private UILiveNessMeditor()
    {
    }

    private static UILiveNessMeditor _this;

    private int _maxActivityTodayValue;
}
