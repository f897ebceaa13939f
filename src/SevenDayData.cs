/*
 * Tracks the seven-day goal activity: whether it is open, each day's goal states and the rewards
 * shown for them. SevenDayGoalInfoRequest remembers whether to show the popup and asks the server;
 * the reply stores the login day, rebuilds AwardDatas keyed by day and recomputes IsCanGetAward.
 * Claiming a reward queues its item list before sending, and the reply dequeues it, shows it,
 * marks that goal as claimed and rescans for goals still claimable. Reward lists and target texts
 * come from sevenday_target and sevenday_target_condition config, and UpdataActivityState opens
 * the activity once the player level reaches OpenActivity.
 */
using System;
using System.Collections.Generic;
using LitJson;
using proto.new_message;

/// <summary>
/// 七日目标数据管理
/// </summary>
public class SevenDayData
{
    /// <summary>
    /// 单例
    /// </summary>
    private static SevenDayData inst;

    /// <summary>
    /// 七日目标数据
    /// </summary>
    public Dictionary<int, List<SevenDayAwardData>> AwardDatas;

    /// <summary>
    /// Award lists of claims still awaiting a reply, oldest first.
    /// </summary>
    private List<List<ItemMgr.ItemStrByItemUse>> GetSevenDayAward;

    /// <summary>
    /// Set by each info request and read in its reply to decide whether the seven-day page opens.
    /// </summary>
    private bool IsShow;
    /// <summary>
    /// 构造函数
    /// </summary>
    private SevenDayData()
    {
        // Default level threshold checked by UpdataActivityState.
        OpenActivity = 3;
        AwardDatas = new Dictionary<int, List<SevenDayAwardData>>();
        GetSevenDayAward = new List<List<ItemMgr.ItemStrByItemUse>>();
    }

    /// <summary>
    /// 获取单例
    /// </summary>
    public static SevenDayData Instance
    {
        get
        {
            if (inst == null)
            {
                inst = new SevenDayData();
            }
            return inst;
        }
    }

    /// <summary>
    /// 已完成天数
    /// </summary>
    public int FinishDays { get; set; }

    /// <summary>
    /// 连续登录天数
    /// </summary>
    public int GetDays { get; set; }

    /// <summary>
    /// 需要开启的活动等级
    /// </summary>
    public int OpenActivity { get; set; }

    /// <summary>
    /// 活动是否开启
    /// </summary>
    public bool IsOpenActivity { get; set; }

    /// <summary>
    /// 用户特有头衔
    /// </summary>
    public string UserItemTitle { get; set; }

    /// <summary>
    /// 是否有奖励可领取
    /// </summary>
    public bool IsCanGetAward { get; set; }

    /// <summary>
    /// 七日目标数据查询
    /// </summary>
    public void SevenDayGoalInfoRequest(bool isShow)
    {
        IsShow = isShow;
        c2s_seven_days_goal_info_request request = new c2s_seven_days_goal_info_request();
        Byte[] msg = Serialize.GetProtocolBuffer(request);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_seven_days_goal_info_request, msg, SevenDayGoalInfoResponse);
    }

    /// <summary>
    /// 七日目标数据查询返回
    /// </summary>
    public void SevenDayGoalInfoResponse(Byte[] msg)
    {
        s2c_seven_days_goal_info_response respone = Serialize.Gamelogic_Deserialize<s2c_seven_days_goal_info_response>(msg);
        // The login day is saved to user data before the range check, so it is stored even when
        // the reply is then rejected; a value above GetDays also closes the activity.
        SetLoginDay((int)respone.loginDays);
        IsCanGetAward = false;
        AwardDatas.Clear();
        // Out-of-range days leave AwardDatas empty, IsCanGetAward false and no page opened.
        if (respone.loginDays > GetDays || respone.loginDays <= 0)
        {
            return;
        }
        for (int i = 0; i < respone.goal_list.Count; i++)
        {
            // The goal_list index i becomes day i+1 and the finish index j becomes goal j+1, and a
            // state of 1 counts as claimable: finish [2, 1, 0] in the first entry gives day 1 with
            // goals 1 to 3 and sets IsCanGetAward.
            List<SevenDayAwardData> awardDatas = new List<SevenDayAwardData>();
            for (int j = 0; j < respone.goal_list[i].finish.Count; j++)
            {
                SevenDayAwardData data = new SevenDayAwardData()
                {
                    goal = j + 1,
                    state = respone.goal_list[i].finish[j]
                };
                awardDatas.Add(data);
                if (data.state == 1 && !IsCanGetAward)
                {
                    this.IsCanGetAward = true;
                }
            }
            this.AwardDatas[i + 1] = awardDatas;
        }
        //判断弹出信息
        if (IsShow)
        {
            UIMgr.Instance.Open(EUIPage.UI_Open_SevenDay, null);
        }
    }

    /// <summary>
    /// 设置Sever发的领取天数
    /// </summary>
    public void SetLoginDay(int loginDay)
    {
        DataMgr.Instance.UserData.LoginDay = loginDay;

        if (loginDay > this.GetDays)
        {
            IsOpenActivity = false;
        }
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    public void SevenDaysGoalGetAwardRequest(int day, int goal, List<ItemMgr.ItemStrByItemUse> award)
    {
        c2s_seven_days_goal_get_request request = new c2s_seven_days_goal_get_request();
        request.day = (uint)day;
        request.goal = (uint)goal;
        // Pending award lists are queued in send order and taken from the front in the reply, so
        // replies must arrive in request order; a failed reply also drops its entry from the
        // queue.
        GetSevenDayAward.Add(award);
        Byte[] msg = Serialize.GetProtocolBuffer(request);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_seven_days_goal_get_request, msg, SevenDaysGoalGetAwardResponse);
    }

    /// <summary>
    /// 领取奖励返回
    /// </summary>
    public void SevenDaysGoalGetAwardResponse(Byte[] msg)
    {
        s2c_seven_days_goal_get_response respone = Serialize.Gamelogic_Deserialize<s2c_seven_days_goal_get_response>(msg);
        if (respone.error_code == (int)error_id.error_id_noerror)
        {
            //提示领取奖励
            var list = this.GetSevenDayAward[0];
            this.GetSevenDayAward.RemoveAt(0);
            UIMgr.Instance.ShowAward(list);
            // The reply's day and goal pick the entry, e.g. day 2, goal 3 is AwardDatas[2][2];
            // that day must already exist from an earlier info reply, and the entry is marked
            // alreadyGet and stored back.
            SevenDayAwardData sevenDayAwardData = AwardDatas[(int)respone.day][(int)respone.goal - 1];
            sevenDayAwardData.state = (uint)AwardState.alreadyGet;
            AwardDatas[(int)respone.day][(int)respone.goal - 1] = sevenDayAwardData;
            EventMgr.Instance.DispatchEvent(new CoreEvent<int>(ECoreEventType.SEVENDAY_GET_AWARD_SUC, (int)respone.day));
            // A rescan is needed only if something was claimable before; it stops at the first
            // goal still in state 1, and when none remain and activity info is present,
            // Set_SignBuild_State is called with it.
            if (this.IsCanGetAward)
            {
                this.IsCanGetAward = false;
                foreach (var awardDatas in this.AwardDatas)
                {
                    for (int i = 0; i < awardDatas.Value.Count; i++)
                    {
                        if (awardDatas.Value[i].state == 1 && !this.IsCanGetAward)
                        {
                            this.IsCanGetAward = true;
                            break;
                        }
                    }
                    if (this.IsCanGetAward)
                    {
                        break;
                    }
                }
                if(!this.IsCanGetAward && NetMgr.Instance.UIMsgActivity.CurInfo != null)
                {
                    NetMgr.Instance.UIMsgActivity.Set_SignBuild_State(NetMgr.Instance.UIMsgActivity.CurInfo);
                }
            }
        }
        else
        {
            this.GetSevenDayAward.RemoveAt(0);
            UIMgr.Instance.PopupDialog(null, respone.error_code);
        }
    }

    /// <summary>
    /// 获取当天奖励开箱可预览的物品
    /// </summary>
    public List<ItemMgr.ItemStrByItemUse> GetDayAward(int day)
    {
        List<ItemMgr.ItemStrByItemUse> award = new List<ItemMgr.ItemStrByItemUse>();
        // target_open holds condition ids joined by '#', e.g. "101#102"; the rewards of every
        // condition are concatenated into one preview list.
        string t = ConfigMgr.Instance.getValue(day, "target_open", "sevenday_target");
        string[] strs = t.Split('#');
        for (int i = 0; i < strs.Length; i++)
        {
            award.AddRange(GetCurDayAward(strs[i]));
        }
        return award;
    }

    /// <summary>
    /// 获取当天的奖励开箱
    /// </summary>
    public List<SevenShowAwardData> GetCurDayAward(int day)
    {
        List<SevenShowAwardData> award = new List<SevenShowAwardData>();
        string t = ConfigMgr.Instance.getValue(day, "target_open", "sevenday_target");
        string[] strs = t.Split('#');
        UserGameData data = DataMgr.Instance.UserData;
        for (int i = 0; i < strs.Length; i++)
        {
            SevenShowAwardData showAward = new SevenShowAwardData();
            showAward.award = GetCurDayAward(strs[i]);

            // Type 1 shows the localized text as is, type 2 fills it with the player's max power
            // and target_num, and other types leave target unset.
            int type = int.Parse(ConfigMgr.Instance.getValue(strs[i], "type", "sevenday_target_condition"));
            switch (type)
            {
                case 1:
                    showAward.target = I18N.T(ConfigMgr.Instance.getValue(strs[i], "target_word_key", "sevenday_target_condition"));
                    break;

                case 2:
                    showAward.target = string.Format(I18N.T(ConfigMgr.Instance.getValue(strs[i], "target_word_key", "sevenday_target_condition")), data.MaxPower,
                                                     ConfigMgr.Instance.getValue(strs[i], "target_num", "sevenday_target_condition"));
                    break;
            }
            award.Add(showAward);
        }
        return award;
    }

    /// <summary>
    /// 获取单个奖励
    /// </summary>
    private List<ItemMgr.ItemStrByItemUse> GetCurDayAward(string id)
    {
        List<ItemMgr.ItemStrByItemUse> itemStrByItemUses = new List<ItemMgr.ItemStrByItemUse>();
        Dictionary<string, string> dict = ConfigMgr.Instance.getTable("sevenday_target_condition")[id];
        string rlewards = dict["target_reward"];
        // The config stores the JSON with '&' for commas, doubled quotes and one outer pair of
        // quotes; these replacements and the trim turn "[{""Item"":""5""&...}]" into
        // [{"Item":"5",...}] before parsing.
        rlewards = rlewards.Replace("&", ",").Replace("\"\"", "\"");
        rlewards = rlewards.Substring(1, rlewards.Length - 2);
        JsonData awards = JsonMapper.ToObject(rlewards);
        // Each array element must carry ItemType, Item and Count; Item and Count are parsed as
        // unsigned integers.
        foreach (JsonData json in awards)
        {
            ItemMgr.ItemStrByItemUse temp = new ItemMgr.ItemStrByItemUse()
            {
                ItemType = ItemMgr.Instance.GetItemTypeByType(json["ItemType"].ToString()),
                ItemId = uint.Parse(json["Item"].ToString()),
                ItemCount = uint.Parse(json["Count"].ToString()),
            };
            itemStrByItemUses.Add(temp);
        }
        return itemStrByItemUses;
    }
    /// <summary>
    /// 用来活动开启
    /// </summary>
    public void UpdataActivityState(int level)
    {
        // Opens at or above OpenActivity: with the default 3, a level-2 player stays closed and
        // level 3 opens it.
        IsOpenActivity = level >= this.OpenActivity;
        // Reaching exactly the first-charge level also requests first recharge info with argument
        // 0.
        if (level == NetMgr.Instance.UIMsgActivity.FirstChargeLevelNeed)
        {
            NetMgr.Instance.UIMsgActivity.First_Recharge_Info_request(0);
        }
    }

    /// <summary>
    /// 打开奖励界面
    /// </summary>
    public void OpenSevenDayAward()
    {
        // Does nothing while the activity is closed; otherwise it requests goal info with the
        // popup flag set.
        if (this.IsOpenActivity)
        {
            SevenDayGoalInfoRequest(true);
        }
    }
}

/// <summary>
/// 七日目标奖励
/// </summary>
public class SevenShowAwardData
{
    /// <summary>
    /// 目标
    /// </summary>
    public string target;

    /// <summary>
    /// 目标完成后的奖励
    /// </summary>
    public List<ItemMgr.ItemStrByItemUse> award;
}
