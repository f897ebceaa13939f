/*
 * Tracks the player's time-limited activities: two lists that receive the same activity objects
 * from server data, and one countdown timer per activity id. A full info reply resets both lists
 * and all timers. A single-activity update replaces one entry by id and keeps it only while its
 * state is Mission or Activity. Each countdown lowers the activity's remaining life once per
 * callback and removes the activity when it runs out. EventQUe_UpActivity tells listeners whether
 * activities were added, removed or rescored; the reward and condition helpers read config tables.
 */
using System.Collections.Generic;
using System.Linq;
using proto.new_message;
using LitJson;


public class LimitActivitiesData
{
    private static LimitActivitiesData inst;

    #region 玩家活动
    /// <summary>
    /// 玩家活动数据
    /// </summary>
    public List<LimitActivitiesInfo> LimitActivitiesDatas;

    /// <summary>
    /// 玩家玩法活动数据
    /// </summary>
    public List<LimitActivitiesInfo> NewLimitActivitiesDatas;
    #endregion

    /// <summary>
    /// 限时活动计时器列表
    /// </summary>
    private Dictionary<uint, int> timerList;

    private LimitActivitiesData()
    {
        LimitActivitiesDatas = new List<LimitActivitiesInfo>();
        NewLimitActivitiesDatas = new List<LimitActivitiesInfo>();
        // Maps activity id to the handle returned by TimerMgr.AddTimer, so that timer can be
        // removed when the activity is replaced or everything is reset.
        timerList = new Dictionary<uint, int>();
    }

    public static LimitActivitiesData Instance
    {
        get
        {
            if (inst == null)
            {
                inst = new LimitActivitiesData();
            }
            return inst;
        }
    }

    /// <summary>
    /// 整点活动
    /// </summary>
    public int OpenActivity { get; set; }

    /// <summary>
    /// c2s_limit_activities_info_request 请求玩家活动数据
    /// </summary>
    public void LimitActivitiesInfoRequest()
    {
        c2s_limit_activities_info_request curMsg = new c2s_limit_activities_info_request();

        byte[] msg = Serialize.GetProtocolBuffer<c2s_limit_activities_info_request>(curMsg);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_limit_activities_info_request, msg, LimitActivitiesInfoResponse);
    }

    /// <summary>
    /// 添加限时活动
    /// </summary>
    /// <param name="data"></param>
    public void AddActivitiesInfo(LimitActivitiesInfo data)
    {
        Dictionary<string, Dictionary<string, string>> table = ConfigMgr.Instance.getTable("activity_center");
        // Ids absent from activity_center are dropped with no list change and no event.
        if (!table.ContainsKey(data.activities_id.ToString()))
            return;
        // Any older copy with this id is removed from both lists first, so an update never leaves
        // duplicates.
        LimitActivitiesDatas.RemoveAll(x => x.activities_id == data.activities_id);
        NewLimitActivitiesDatas.RemoveAll(x => x.activities_id == data.activities_id);
        // The TimerMgr timer it referenced is stopped before the dictionary entry is removed.
        int oldTimer;
        if (timerList.TryGetValue(data.activities_id, out oldTimer))
            TimerMgr.Instance.RemoveTimer(oldTimer);
        timerList.Remove(data.activities_id);
        // Mission and Activity re-add the object and start a fresh countdown; any other state, End
        // included, leaves the activity removed.
        if (data.activities_tate == (int)LimitActivitiesSate.Mission)
        {
            LimitActivitiesDatas.Add(data);
            NewLimitActivitiesDatas.Add(data);
            UpActivitesTimer(data);
        }
        else if (data.activities_tate == (int)LimitActivitiesSate.Activity)
        {
            LimitActivitiesDatas.Add(data);
            NewLimitActivitiesDatas.Add(data);
            UpActivitesTimer(data);
        }

        //更新活动
        if (data.activities_tate == (int)LimitActivitiesSate.End && LimitActivitiesDatas.Count <= 0)
        {
            // DeleteActivite is sent only when an End update leaves the list empty. Every other
            // case, including an End while other activities remain, sends AddActivite.
            EventMgr.Instance.DispatchEvent(new CoreEvent<int>(ECoreEventType.EventQUe_UpActivity, (int)LimitActivitiesType.DeleteActivite));
        }
        else
        {
            EventMgr.Instance.DispatchEvent(new CoreEvent<int>(ECoreEventType.EventQUe_UpActivity, (int)LimitActivitiesType.AddActivite));
        }

        //打开限时活动界面
        EventMgr.Instance.DispatchEvent(new CoreEvent<LimitActivitiesInfo>(ECoreEventType.EventQUe_TimeLimitActivity, data));

    }

    #region 管理类
    /// <summary>
    /// s2c_limit_activities_info_response 获取玩家活动数据
    /// </summary>
    /// <param name="msg"></param>
    private void LimitActivitiesInfoResponse(byte[] msg)
    {
        s2c_limit_activities_info_response response = Serialize.Gamelogic_Deserialize<s2c_limit_activities_info_response>(msg);
        LimitActivitiesDatas.Clear();
        NewLimitActivitiesDatas.Clear();
        //清除所有的倒计时
        RemoveAllTime();
        // Both lists and all timers are cleared before this check, so a null or empty reply leaves
        // nothing behind and reports DeleteActivite.
        if (response.activities_list == null || response.activities_list.Count <= 0)
        {
            EventMgr.Instance.DispatchEvent(new CoreEvent<int>(ECoreEventType.EventQUe_UpActivity, (int)LimitActivitiesType.DeleteActivite));
            return;
        }

        // Both lists get the same object references, so a countdown or score change made through
        // one is visible through the other.
        LimitActivitiesDatas.AddRange(response.activities_list);
        NewLimitActivitiesDatas.AddRange(response.activities_list);

        for (int i = 0; i < LimitActivitiesDatas.Count; i++)
        {
            UpActivitesTimer(LimitActivitiesDatas[i]);
        }

        EventMgr.Instance.DispatchEvent(new CoreEvent<int>(ECoreEventType.EventQUe_UpActivity, (int)LimitActivitiesType.AddActivite));
    }

    /// <summary>
    /// 清除限时活动倒计时
    /// </summary>
    private void RemoveAllTime()
    {
        // Each running countdown is stopped by its handle before the map is emptied.
        foreach (var data in timerList)
        {
            TimerMgr.Instance.RemoveTimer(data.Value);
        }
        timerList.Clear();
    }

    /// <summary>
    /// c2s_get_new_limit_activities_request 同步限时活动数据
    /// </summary>
    /// <param name="msg"></param>
    public void UpLimitActivitiesInfoResponse(byte[] msg)
    {
        UnityEngine.Debug.LogError("DDDDDDDDDDDDDDDDDDDDDDDDDDDDD");
        // The single activity in activities_data goes through AddActivitiesInfo, which applies the
        // config check and the state rules.
        s2c_new_limit_activities_info_response response = Serialize.Gamelogic_Deserialize<s2c_new_limit_activities_info_response>(msg);

        //更新限时数据
        AddActivitiesInfo(response.activities_data);
    }

    /// <summary>
    /// 添加活动倒计时
    /// </summary>
    /// <param name="activities"></param>
    private void UpActivitesTimer(LimitActivitiesInfo activities)
    {
        // Each callback run lowers activities_life_time by one and returns true. Once the value is
        // zero or less, the activity is removed and false is returned. A life time of 3 reaches 0
        // after three runs and is removed on the fourth.
        int curTimer = TimerMgr.Instance.AddTimer(() =>
        {
            if (activities.activities_life_time <= 0)
            {
                //删除相关的活动
                timerList.Remove(activities.activities_id);
                LimitActivitiesDatas.RemoveAll(x => x.activities_id == activities.activities_id);
                NewLimitActivitiesDatas.RemoveAll(x => x.activities_id == activities.activities_id);

                if (LimitActivitiesDatas.Count <= 0)
                {
                    EventMgr.Instance.DispatchEvent(new CoreEvent<int>(ECoreEventType.EventQUe_UpActivity, (int)LimitActivitiesType.DeleteActivite));
                }
                return false;
            }
            activities.activities_life_time--;
            //更新时间
            return true;
        }, 0, 1, 0);
        // The handle is stored under the activity id, replacing any handle already stored for it.
        timerList[activities.activities_id] = curTimer;
    }
    #endregion

    #region 更新数据
    /// <summary>
    /// 设置活动积分
    /// </summary>
    /// <param name="attri"></param>
    public void UpLimitActivitiesScore(string attri)
    {
        if (string.IsNullOrEmpty(attri))
            return;
        // Each element of the parsed JSON carries event_id and score; [{"event_id":3,"score":40}]
        // sets activity 3's score to 40.
        JsonData todo = JsonMapper.ToObject(attri);
        foreach (JsonData data in todo)
        {
            int eventId = int.Parse(data["event_id"].ToString());
            int score = int.Parse(data["score"].ToString());
            // Ids not in LimitActivitiesDatas are skipped, and ChangeScore is dispatched even when
            // nothing matched.
            LimitActivitiesInfo temInfo = LimitActivitiesDatas.Find(x => x.activities_id == eventId);
            if (temInfo != null)
            {
                temInfo.activities_score = (uint)score;
            }
        }
        EventMgr.Instance.DispatchEvent(new CoreEvent<int>(ECoreEventType.EventQUe_UpActivity, (int)LimitActivitiesType.ChangeScore));
    }

    /// <summary>
    /// 打开活动中心测试数据
    /// </summary>
    public void OpenActivites()
    {
        // Adds a fixed entry (id 1, life 600, score 100) to LimitActivitiesDatas only, with no
        // countdown, then opens the activity center.
        LimitActivitiesInfo activity = new LimitActivitiesInfo()
        {
            activities_id = 1,
            activities_life_time = 600,
            activities_score = 100
        };
        LimitActivitiesDatas.Add(activity);

        UIMgr.Instance.Open(EUIPage.UI_Activites_Center);
    }
    #endregion

    #region 活动配置
    /// <summary>
    /// 获取当前活动的 奖励
    /// </summary>
    /// <param name="id">奖励ID</param>
    /// <returns>当前活动奖励列表</returns>
    public List<ItemMgr.ItemStrByItemUse> GetCurActivitAward(string id)
    {
        List<ItemMgr.ItemStrByItemUse> list = new List<ItemMgr.ItemStrByItemUse>();
        // A missing id or missing reward_item column throws KeyNotFoundException, and nothing here
        // catches it.
        Dictionary<string, string> tempDic = ConfigMgr.Instance.getTable("item_reward")[id];
        string reward = tempDic["reward_item"];
        // The stored text becomes JSON by turning & into commas and doubled quotes into single
        // ones, then dropping the first and last character. For example,
        // "[{""Item"":""5""&""Count"":""2""}]" becomes [{"Item":"5","Count":"2"}].
        reward = reward.Replace("&", ",").Replace("\"\"", "\"");
        reward = reward.Substring(1, reward.Length - 2);
        JsonData rewards = JsonMapper.ToObject(reward);
        foreach (JsonData data in rewards)
        {
            ItemMgr.ItemStrByItemUse itemByItem = new ItemMgr.ItemStrByItemUse
            {
                ItemType = ItemMgr.Instance.GetItemTypeByType(data["ItemType"].ToString()),
                ItemId = uint.Parse(data["Item"].ToString()),
                ItemCount = uint.Parse(data["Count"].ToString()),
            };
            list.Add(itemByItem);
        }

        return list;
    }

    /// <summary>
    /// 获取当前活动的 积分奖励
    /// </summary>
    /// <param name="id">活动ID</param>
    /// <returns>当前活动积分奖励列表</returns>
    public List<ItemMgr.ItemStrByItemUse> GetCurActivitScore(string id)
    {
        int lv = DataMgr.Instance.UserData.Level;

        // Players below level 5 get an empty list. Otherwise the column read is event_stage
        // followed by the level, so level 7 reads event_stage7.
        if (lv < 5)
            return new List<ItemMgr.ItemStrByItemUse>();

        List<ItemMgr.ItemStrByItemUse> rewardList = new List<ItemMgr.ItemStrByItemUse>();
        try
        {
            Dictionary<string, string> tempDic = ConfigMgr.Instance.getTable("time_limited_event")[id];
            string rewardStr = tempDic["event_stage" + lv];
            string[] rewards = rewardStr.Split(';');

            for (int i = 0; i < rewards.Length; i++)
            {
                // Each ;-separated entry loses its first and last character and splits on ':' with
                // the count first: "(3:1001)" gives 3 of item 1001.
                rewardStr = rewards[i].Substring(1, rewards[i].Length - 2);
                string[] rewardArry = rewardStr.Split(':');
                ItemMgr.ItemStrByItemUse itemScoreReward = new ItemMgr.ItemStrByItemUse
                {
                    ItemId = uint.Parse(rewardArry[1]),
                    ItemCount = uint.Parse(rewardArry[0]),
                };
                rewardList.Add(itemScoreReward);
            }
        }
        catch (System.Exception e)
        {
            // A failed lookup or parse is logged, and the entries parsed before it are still
            // returned.
            Log.ETag("activity", "解析异常:{0}", e.Message);
        }

        return rewardList;
    }

    /// <summary>
    /// 获取当前活动的 积分条件
    /// </summary>
    /// <param name="id">活动ID</param>
    /// <returns>当前活动积分条件列表</returns>
    public Dictionary<string, string> GetCurActivitGetScore(string id)
    {
        Dictionary<string, string> scoreDic = new Dictionary<string, string>();
        Dictionary<string, string> tempDic = ConfigMgr.Instance.getTable("time_limited_event")[id];
        string getCondition = tempDic["event_condition"];
        // Conditions are #-separated ids into time_limited_event_condition; each becomes a pair of
        // localized score_word_key text and raw score_num text.
        string[] conditions = getCondition.Split('#');
        for (int i = 0; i < conditions.Length; i++)
        {
            // Dictionary.Add throws if two conditions translate to the same text.
            scoreDic.Add(I18N.T(ConfigMgr.Instance.getValue(conditions[i], "score_word_key", "time_limited_event_condition", true)),
                ConfigMgr.Instance.getValue(conditions[i], "score_num", "time_limited_event_condition", true));
        }
        return scoreDic;
    }
    #endregion
}
