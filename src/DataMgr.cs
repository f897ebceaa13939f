/*
 * Holds the client's player-side game state in one lazily created singleton and turns server
 * updates into changes on that state. Network handlers call the Update… and Set… methods, which
 * mostly find a castle in CastlesInfo by GUID and write one field, and sometimes dispatch an
 * EventMgr event or call UI and scene managers so views refresh. Login-time methods such as
 * InitNetDataInfo and InitAillInfo send batches of requests. Castle data, time-queue bars, march
 * records keyed by march id and the values parsed in s2c_get_config_response are shared by the
 * many readers below. ResetData swaps in a fresh instance, but static fields such as CCastleGuid
 * survive it.
 */
using System;
using System.Collections.Generic;
using LitJson;
using proto.new_message;
using UnityEngine;

/// <summary>
/// Reached through Instance. The sub-managers exposed below are built on first access and live as
/// long as this instance, so ResetData drops all of them together.
/// </summary>
public class DataMgr
{
    #region 单例

    /// <summary>
    /// Backing field for the singleton. ResetData overwrites it, so any code that kept a reference
    /// to an earlier Instance goes on reading that discarded object and its stale data.
    /// </summary>
    private static DataMgr m_Instance;

    public static DataMgr Instance
    {
        get
        {
            // The instance is created on the first read of Instance, not when the type loads;
            // later reads return the same object until ResetData replaces it.
            if (m_Instance == null)
            {
                m_Instance = new DataMgr();
            }
            return m_Instance;
        }
    }

    #endregion

    public List<ChargeActivityItem> ActivityItems { get; set; }

    private UserLeagueData mLeagueData;

    public UserLeagueData LeagueData
    {
        get
        {
            // Same lazy pattern as UserData, TechMgr, TaskMgr, TipsDataMgr, KingdomDataMgr,
            // AlliaCasDataMgr and EmailDataMgr: the object is built on first access and reused
            // after that, so none of these properties returns null.
            if (mLeagueData == null)
            {
                mLeagueData = new UserLeagueData();
            }
            return mLeagueData;
        }
    }

    private UserGameData mUserData;

    public UserGameData UserData
    {
        get
        {
            if (mUserData == null)
            {
                mUserData = new UserGameData();
            }
            return mUserData;
        }
    }

    private TechnologyMgr mTechMgr;

    public TechnologyMgr TechMgr
    {
        get
        {
            if (mTechMgr == null)
            {
                mTechMgr = new TechnologyMgr();
            }
            return mTechMgr;
        }
    }

    private TaskMgr mTaskMgr;

    public TaskMgr TaskMgr
    {
        get
        {
            if (mTaskMgr == null)
            {
                mTaskMgr = new TaskMgr();
            }
            return mTaskMgr;
        }
    }

    /// <summary>
    /// Plain flag with no reader or writer in this class; it starts false on every fresh instance,
    /// including after ResetData.
    /// </summary>
    public bool CreateAllianceCity;

    private BtnTipsDataMgr mTipDataMgr;

    public BtnTipsDataMgr TipsDataMgr
    {
        get
        {
            if (mTipDataMgr == null)
            {
                mTipDataMgr = new BtnTipsDataMgr();
            }
            return mTipDataMgr;
        }
    }

    public JoinAlliancePopEntry AllianceEntry { get; set; }

    private KingdomDataMgr mKingdomDataMgr;

    public KingdomDataMgr KingdomDataMgr
    {
        get
        {
            if (mKingdomDataMgr == null)
            {
                mKingdomDataMgr = new KingdomDataMgr();
            }
            return mKingdomDataMgr;
        }
    }

    private AllianceCasDataMgr mAlliaCasDataMgr;

    public AllianceCasDataMgr AlliaCasDataMgr
    {
        get
        {
            if (mAlliaCasDataMgr == null)
            {
                mAlliaCasDataMgr = new AllianceCasDataMgr();
            }
            return mAlliaCasDataMgr;
        }
    }

    private EmailDataMgr mEmailDataMgr;

    public EmailDataMgr EmailDataMgr
    {
        get
        {
            if (mEmailDataMgr == null)
            {
                mEmailDataMgr = new EmailDataMgr();
            }
            return mEmailDataMgr;
        }
    }

    /// <summary>
    /// Section names and keys inside the server config JSON. s2c_get_config_response reads the
    /// changeRace, OTHER_STRUCT, UNION_STRUCT and HERO_STRUCT sections through these, and uses
    /// need_time, need_gold and AdvanceFinishTime both as JSON keys and as keys of the inner
    /// dictionaries stored in configbyServer.
    /// </summary>
    public const string Struct_Name_hero_struct = "HERO_STRUCT";
    public const string Struct_Name_magic_struct = "MAGIC_STRUCT";
    public const string Struct_Name_map_struct = "MAP_STRUCT";
    public const string Struct_Name_union_struct = "UNION_STRUCT";      
    public const string Struct_Name_quest_struct = "QUEST_STRUCT";
    public const string Struct_Name_chat_struct = "CHAT_STRUCT";
    public const string Struct_Name_order_struct = "ORDER_STRUCT";
    public const string Struct_Name_other_struct = "OTHER_STRUCT";      
    public const string Struct_Name_city_march = "CITY_MARCH";
    public const string Struct_Name_hurtfix = "hurtFix";
    public const string Struct_Name_changerace = "changeRace";
    public const string Struct_Name_inittask = "InitTask";
    /// <summary>
    /// need_time and need_gold are the two entries stored under changeRace in configbyServer;
    /// readers look them up with these same constants.
    /// </summary>
    public const string need_time = "need_time";
    public const string need_gold = "need_gold";
    public const string AdvanceFinishTimeKey = "AdvanceFinishTime";
    public Des_Type dasType;

    /// <summary>
    /// 当前登录城堡的ID
    /// </summary>
    public static int CastleId = -1;
    /// <summary>
    /// Default kingdom and king names. Like CastleId, CCastleGuid and CKingID these are static, so
    /// ResetData leaves them as they are.
    /// </summary>
    public static string CKingdom_Name = "第一王国";
    public static string CKing_Name = "第一国王";

    // 当前登录玩家所在王国城堡ID
    public static uint CCastleGuid = 0;

    public bool HasSendReqGuide = false;         //是否已经发送过同盟邀请（防止服务器还未回复，玩家可快速点击加入其他同盟）
    /// <summary>
    /// Every castle the player owns. GetCastleInfoByGuid scans this list linearly, UpdateCastleInfo
    /// adds or refreshes entries by GUID, and most city-level update methods silently skip ids
    /// missing from it.
    /// </summary>
    public List<UserCastleInfo> CastlesInfo = new List<UserCastleInfo>();

    // 当前王国ID
    public static uint CKingID = 0;

    #region 城池战斗数据

    /// <summary>
    /// Created on the first read through CSGridInfo; CSPointInfo and CSmarchInfo, by contrast, stay
    /// null until something assigns them.
    /// </summary>
    GridInfo mCSGridInfo;
    //是否是从王权，地图快速攻击进行攻击
    private marchinfo _cSmarchInfo;

    public GridInfo CSGridInfo
    {
        get
        {
            if (mCSGridInfo == null)
            {
                mCSGridInfo = new GridInfo();
            }
            return mCSGridInfo;
        }
    }

    public PointInfo CSPointInfo;

    public marchinfo CSmarchInfo
    {
        get { return _cSmarchInfo; }
        set
        {
            _cSmarchInfo = value;
            // Only non-null assignments are logged, so clearing the march with null leaves no
            // entry in the march log.
            if (_cSmarchInfo != null)
            {
                Log.DTag("march", "marchinfo:{0}", _cSmarchInfo.ToString());
            }
        }
    }

    /// <summary>
    /// 获取驻扎 行军队列信息
    /// </summary>
    public marchinfo StationStayMarchInfo
    {
        get
        {
            // Reading this property has a side effect: when a station_stay bar is found, its
            // target is copied into StayPosX and StayPosY. When none is found it returns null and
            // the two positions keep whatever they held before.
            UserCastleInfo userCastleInfo = GetCurCastleInfo();
            TimeQueueData queue = userCastleInfo.GetTimeQueue(TimeQueueType.March);
            // The keys are copied into a list and each bar is fetched by key; the first
            // station_stay bar in that key order is the one returned.
            var queues = new List<ulong>(queue.UIBars.Keys);
            for (int i = 0; i < queues.Count; i++)
            {
                var barInfo = queue.UIBars[queues[i]];
                if (barInfo != null && barInfo.MarchBarInfo.MType == march_Type.station_stay)
                {
                    StayPosX = barInfo.MarchBarInfo.TargetX;
                    StayPosY = barInfo.MarchBarInfo.TargetY;

                    return barInfo.MarchBarInfo;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// 获取驻扎位置X，用于判断是否在该点驻扎过！ 
    /// </summary>
    public int StayPosX { get; private set; }

    /// <summary>
    /// 获取驻扎位置Y
    /// </summary>
    public int StayPosY { get; private set; }

    public uint CDeadCityID = 0;

    #endregion

    public RaceType CSCreatCityRace;
    public List<RaceInfo> raceUnlockInfo;

    public float UpdateMapInfoTimeTag;

    #region 魔法
    public Mter_MZu_DetialInfo SelectDetialInfo = null;
    public Resinfo Receive_Help_Card_Info;
    public int Magic_help_time;                    //魔法帮助时间
    public float Magic_GameRunTime = 0;                 //游戏运行时间，用于限制帮助时的时间
    public bool Magic_AlReady_Tips = false;              //是否已经提示过帮助时 帮助施法者
    /// <summary>
    /// Filled from the vip_point section of the server config in s2c_get_config_response; it stays
    /// null until that response has been handled.
    /// </summary>
    public JsonData VipJsonData = null;
    #endregion    

    public float spySpeed;       //侦查速度(表格每小时格子数)
    public long AdvanceFinishTime;   //体验功能免CD时间
    /// <summary>
    /// EquipLeftLimit and EquipRightLimit are only overwritten when the config response contains
    /// leftEquipLevel and rightEquipLevel; otherwise they keep their current value, which is 0 on a
    /// fresh instance.
    /// </summary>
    public int EquipLeftLimit;       //战魂左等级限制
    public int EquipRightLimit;      //战魂右等级限制
    /// <summary>
    /// Parsed from the top-level InitHeroSpeed key of the server config, with int.Parse.
    /// </summary>
    public int InitHeroSpeed;       //初始移动英雄速度
    public bool isBlackLable = false;
    public float Y_Value = 0f;

    /// <summary>
    /// JsonData keyed by the numeric value of a PushMessageType written as a string. GetPushConfig
    /// reads it with no null check of its own, so it has to be assigned before that method is
    /// called.
    /// </summary>
    internal JsonData PushConfigStr;

    #region 单位信息 得到数据
    /// <summary>
    /// Has an empty body; calling it changes no state.
    /// </summary>
    public void InitUserDataInfo()
    {
    }

    /// <summary>
    /// Fires the login-time data requests one after another without waiting for replies; each reply
    /// is handled by its own callback, many of which land in the Update methods of this class. The
    /// config request goes first, followed by mail, item, equipment, hero, job, technology,
    /// activity, attribute, seven-day and world-boss requests.
    /// </summary>
    public void InitNetDataInfo()
    {
        //获取文字配置
        Instance.Send_c2s_get_config_request();
        NetMgr.Instance.UINetEmailMsgNew.Get_Unread_email_EX_Request();
        //请求背包数据数据
        ItemMgr.Instance.Send_GetPlayerItem_Request(ItemMgr.ItemType.backpack);
        
        //战魂数据请求
        ForgeDataMgr.Instance.GetEquipInfosRequest();
        //道具数据请求
        ItemMgr.Instance.Send_GetPlayerItem_Request(ItemMgr.ItemType.material);
        //卡片数据请求
        ItemMgr.Instance.Send_GetPlayerItem_Request(ItemMgr.ItemType.card);
        //英雄数据请求
        HeroMgr.Instance.Send_c2s_get_hero_request();
        //任务数据请求
        JobDataMgr.Instance.SyncJobRequest();

        //同步科技数据
        Instance.TechMgr.RefreshCurTechInfo();
        //请求限时活动的数据
        LimitActivitiesData.Instance.LimitActivitiesInfoRequest();

        //获取魔法粉尘的数量
        Instance.SendUpdateAttributeMsg(0, ATTR_MSG_TYPE.ATTR_TYPE_MAGIC_DUST, ATTR_MSG_TYPE.ATTR_TYPE_PLAYER_NEWBIE, ATTR_MSG_TYPE.ATTR_TYPE_PLAYER_ISNEWNAME, ATTR_MSG_TYPE.ATTR_TYPE_DAY_CARD_HELP_CONTRIBUTE, ATTR_MSG_TYPE.ATTR_TYPE_DAY_TIME_HELP_CONTRIBUTE, ATTR_MSG_TYPE.ATTR_TYPE_HAS_NEW_HERO_EVENT, ATTR_MSG_TYPE.ATTR_TYPE_HAS_NEW_CARD_HELP, ATTR_MSG_TYPE.ATTR_TYPE_Get_NEW_CARD_HELP);
        // The batch just above uses city id 0 and asks for player-wide values such as magic dust
        // and newbie flags. GetCityAttr and the next batch both pass CCastleGuid, so that static
        // has to hold the logged-in castle before this method runs.
        GetCityAttr();
        Instance.SendUpdateAttributeMsg(DataMgr.CCastleGuid, ATTR_MSG_TYPE.ATTR_TYPE_PLAYER_WEEK_CONTRIBUTE, ATTR_MSG_TYPE.ATTR_TYPE_PLAYER_CONTRIBUTE, ATTR_MSG_TYPE.ATTR_TYPE_PLAYER_EXPLOIT, ATTR_MSG_TYPE.ATTR_TYPE_PLAYER_DAY_CONTRIBUTE, ATTR_MSG_TYPE.ATTR_TYPE_PLAYER_WEEK_MAX_CONTRIBUTE, ATTR_MSG_TYPE.ATTR_TYPE_PLAYER_HELP_CONTRIBUTE, ATTR_MSG_TYPE.ATTR_TYPE_PLAYER_TASK_CONTRIBUTE, ATTR_MSG_TYPE.ATTR_TYPE_DONATE_ITEM_CONTRIBUTE, ATTR_MSG_TYPE.ATTR_TYPE_DONATE_GLOD_CONTRIBUTE, ATTR_MSG_TYPE.ATTR_TYPE_DONATE_RES_CONTRIBUTE, ATTR_MSG_TYPE.ATTR_TYPE_LEAGUE_HELP_NUM, ATTR_MSG_TYPE.ATTR_TYPE_TIME_HELP_NUM, ATTR_MSG_TYPE.ATTR_TYPE_CARD_HELP_NUM, ATTR_MSG_TYPE.ATTR_TYPE_LEAGUE_GIFT, ATTR_MSG_TYPE.ATTR_TYPE_PLAYER_ICON, ATTR_MSG_TYPE.ATTR_TYPE_LENGTH_TIME, ATTR_MSG_TYPE.ATTR_TYPE_VIP_LEVEL, ATTR_MSG_TYPE.ATTR_TYPE_VIP_LEFT_TIME, ATTR_MSG_TYPE.ATTR_TYPE_VIP_EXP, ATTR_MSG_TYPE.ATTR_TYPE_VIP_FREE_TIME, ATTR_MSG_TYPE.ATTR_TYPE_LOGIN_DAYS, ATTR_MSG_TYPE.ATTR_TYPE_ACTIVITY_INFO, ATTR_MSG_TYPE.ATTR_TYPE_MAX_POWER, ATTR_MSG_TYPE.ATTR_TYPE_PRIVILEGE, ATTR_MSG_TYPE.ATTR_TYPE_PRIVILEGE_EXP, ATTR_MSG_TYPE.ATTR_TYPE_LEAGUE_ZONE_BUY_TIMES_PERSON, ATTR_MSG_TYPE.ATTR_TYPE_LEAGUE_FIRST_JOIN);
        SevenDayData.Instance.SevenDayGoalInfoRequest(false);
        Utils.ReqWorldBoss();
           
    }
    /// <summary>
    /// Asks for the castle-level attributes of CCastleGuid in one message: hero energy, army and
    /// trap caps, buffs, march speed bonuses, aid capacity, culture and relic output, and the
    /// training costs for four unit tiers. It then requests relic data for the same castle.
    /// InitNetDataInfo calls it, and it can be called alone to refresh just the castle side.
    /// </summary>
    public void GetCityAttr()
    {
        //---------------------------城池属性
        Instance.SendUpdateAttributeMsg(DataMgr.CCastleGuid, ATTR_MSG_TYPE.ATTR_TYPE_HERO_ENERGY, ATTR_MSG_TYPE.ATTR_TYPE_ARMY_MAX_NUM, ATTR_MSG_TYPE.ATTR_TYPE_TRAIN_ARMY, ATTR_MSG_TYPE.ATTR_TYPE_TRAP_MAX_NUM, ATTR_MSG_TYPE.ATTR_TYPE_TRAIN_TRAP, ATTR_MSG_TYPE.ATTR_TYPE_HURT_MAX_NUM, ATTR_MSG_TYPE.ATTR_TYPE_REPAIR_MAX_NUM, ATTR_MSG_TYPE.ATTR_TYPE_CITY_BUFF_NUM, ATTR_MSG_TYPE.ATTR_TYPE_MAGIC_BUFF_NUM, ATTR_MSG_TYPE.ATTR_TYPE_ARMY_SCALE_ADDED, ATTR_MSG_TYPE.ATTR_TYPE_ARMY_SCALE_INCOME, ATTR_MSG_TYPE.ATTR_TYPE_TRAP_SCALE_INCOME, ATTR_MSG_TYPE.ATTR_TYPE_Hero_Energy_Down, ATTR_MSG_TYPE.ATTR_TYPE_Tribe_Energy_Down, ATTR_MSG_TYPE.ATTR_TYPE_Hire_Tribe_Cost_Down, ATTR_MSG_TYPE.ATTR_TYPE_Relic_Attr_Increase,
            ATTR_MSG_TYPE.ATTR_TYPE_Relic_Attr_Gold_Increase, ATTR_MSG_TYPE.ATTR_TYPE_Relic_Attr_People_Increase, ATTR_MSG_TYPE.ATTR_TYPE_Special_Success_Ratio, ATTR_MSG_TYPE.ATTR_TYPE_Monster_Energy_Down, ATTR_MSG_TYPE.ATTR_TYPE_TROOP_WERIGHT_ADDED, ATTR_MSG_TYPE.ATTR_TYPE_TRAP_SCALE_ADDED, ATTR_MSG_TYPE.ATTR_TYPE_March_Speed_Increase, ATTR_MSG_TYPE.ATTR_TYPE_Monster_March_Speed_Increase, ATTR_MSG_TYPE.ATTR_TYPE_Trade_March_Speed_Increase, ATTR_MSG_TYPE.ATTR_TYPE_MAX_AID_CAP, ATTR_MSG_TYPE.ATTR_TYPE_Train_Army_Speed_Increase, ATTR_MSG_TYPE.ATTR_TYPE_CULTURE, ATTR_MSG_TYPE.ATTR_TYPE_RELIC_GOLD,
            ATTR_MSG_TYPE.ATTR_TYPE_RELIC_PEOPLE, ATTR_MSG_TYPE.ATTR_TYPE_Lv1_infantryman_Train_Cost, ATTR_MSG_TYPE.ATTR_TYPE_Lv1_archer_Train_Cost, ATTR_MSG_TYPE.ATTR_TYPE_Lv1_knight_Train_Cost, ATTR_MSG_TYPE.ATTR_TYPE_Lv1_equipment_Train_Cost, ATTR_MSG_TYPE.ATTR_TYPE_Lv2_infantryman_Train_Cost, ATTR_MSG_TYPE.ATTR_TYPE_Lv2_archer_Train_Cost, ATTR_MSG_TYPE.ATTR_TYPE_Lv2_knight_Train_Cost, ATTR_MSG_TYPE.ATTR_TYPE_Lv2_equipment_Train_Cost, ATTR_MSG_TYPE.ATTR_TYPE_Lv3_infantryman_Train_Cost, ATTR_MSG_TYPE.ATTR_TYPE_Lv3_archer_Train_Cost, ATTR_MSG_TYPE.ATTR_TYPE_Lv3_knight_Train_Cost, ATTR_MSG_TYPE.ATTR_TYPE_Lv3_equipment_Train_Cost, ATTR_MSG_TYPE.ATTR_TYPE_Lv4_infantryman_Train_Cost, ATTR_MSG_TYPE.ATTR_TYPE_Lv4_archer_Train_Cost, ATTR_MSG_TYPE.ATTR_TYPE_Lv4_knight_Train_Cost, ATTR_MSG_TYPE.ATTR_TYPE_Lv4_equipment_Train_Cost);        
        RelicsDataMgr.Instance.GetCityRelicsData(DataMgr.CCastleGuid, true);
    }
    /// <summary>
    /// Re-requests only the VIP level, time, exp and free time, max power, activity info and login
    /// days, a subset of the second batch in InitNetDataInfo, again under CCastleGuid.
    /// </summary>
    public void GetPlayerAttr()
    {
//等级 联盟科技 玩家相关属性        
        Instance.SendUpdateAttributeMsg(DataMgr.CCastleGuid,
            ATTR_MSG_TYPE.ATTR_TYPE_VIP_LEVEL, ATTR_MSG_TYPE.ATTR_TYPE_VIP_LEFT_TIME, ATTR_MSG_TYPE.ATTR_TYPE_VIP_EXP, ATTR_MSG_TYPE.ATTR_TYPE_MAX_POWER, ATTR_MSG_TYPE.ATTR_TYPE_ACTIVITY_INFO, ATTR_MSG_TYPE.ATTR_TYPE_LOGIN_DAYS, ATTR_MSG_TYPE.ATTR_TYPE_VIP_FREE_TIME);                              
    }

    /// <summary>
    /// Requests league data only for a player who already belongs to a league; otherwise it just
    /// logs and sends nothing.
    /// </summary>
    public void InitAillInfo()
    {
        uint tempLId = LeagueData.SelfLeagueID;
        // A league id of 0 means no league, the same convention Leagueid_Is_My uses.
        if (tempLId != 0)
        {
            Log.DTag("login", "玩家已经加入联盟，联盟ID:{0}", tempLId);
            NetMgr.Instance.UINetAlliaceMsg.Send_GetLeagueInfo_Request_EX(tempLId);
            NetMgr.Instance.UINetAlliaceMsg.Send_Get_LeagueHelpCount_request(UserData.UserID, tempLId);
            // 获得联盟城池信息
            NetMgr.Instance.NetMsgAllianceCastle.Get_League_Castle_Request(tempLId, false);
            // After league info, help counts and league-castle data have been requested above, one
            // more message asks for the whole set of league attributes for the same id.
            NetMgr.Instance.NetMsgAllianceCastle.SendLeagueAttributeMsg(tempLId, LEAGUE_ATTR_TYPE.LEAGUE_ATTR_TYPE_Capital, LEAGUE_ATTR_TYPE.LEAGUE_ATTR_TYPE_Power, LEAGUE_ATTR_TYPE.LEAGUE_ATTR_TYPE_Cur_Level, LEAGUE_ATTR_TYPE.LEAGUE_ATTR_TYPE_Max_Level, LEAGUE_ATTR_TYPE.LEAGUE_ATTR_TYPE_Indenture, LEAGUE_ATTR_TYPE.LEAGUE_ATTR_TYPE_Manuscript,
                LEAGUE_ATTR_TYPE.LEAGUE_ATTR_TYPE_LCastle_State, LEAGUE_ATTR_TYPE.LEAGUE_ATTR_TYPE_Fight_count, LEAGUE_ATTR_TYPE.LEAGUE_ATTR_TYPE_LCastle_Local, LEAGUE_ATTR_TYPE.LEAGUE_ATTR_TYPE_Boom_Data, LEAGUE_ATTR_TYPE.LEAGUE_ATTR_TYPE_Last_Exile_time, LEAGUE_ATTR_TYPE.LEAGUE_ATTR_TYPE_Last_Exile_time, LEAGUE_ATTR_TYPE.LEAGUE_ATTR_TYPE_COMMENT, LEAGUE_ATTR_TYPE.LEAGUE_ATTR_TYPE_REFESH_PRICE, LEAGUE_ATTR_TYPE.LEAGUE_ATTR_TYPE_City_Power, LEAGUE_ATTR_TYPE.LEAGUE_ATTR_TYPE_Army_Power, LEAGUE_ATTR_TYPE.LEAGUE_ATTR_TYPE_LOSE_INFO, LEAGUE_ATTR_TYPE.LEAGUE_ATTR_TYPE_ENEMY_LIST,LEAGUE_ATTR_TYPE.LEAGUE_ATTR_TYPE_FRIEND_LIST, LEAGUE_ATTR_TYPE.LEAGUE_ATTR_TYPE_ZONE_BUY_TIMES, LEAGUE_ATTR_TYPE.LEAGUE_ATTR_TYPE_MAX_MEMBER_LIMIT, LEAGUE_ATTR_TYPE.LEAGUE_ATTR_TYPE_GIFT_LEVEL, LEAGUE_ATTR_TYPE.LEAGUE_ATTR_TYPE_GIFT_POINT, LEAGUE_ATTR_TYPE.LEAGUE_ATTR_TYPE_Army_Count, LEAGUE_ATTR_TYPE.LEAGUE_ATTR_TYPE_ZONE_LIST);

        }
        else
        {
            Log.DTag("login", "当前玩家未加入联盟");
        }
    }
    #endregion

    /// <summary>
    /// Has an empty body.
    /// </summary>
    public void TestInfo()
    {

    }

    #region UserGameData数据接收

    /// <summary>
    /// Replaces the singleton with a brand-new DataMgr, so castle lists, march dictionaries, alarm
    /// lists, config values and every lazily built sub-manager start over on their next access.
    /// Static fields are not touched, and code holding the old instance still sees the old data.
    /// </summary>
    public void ResetData()
    {
        m_Instance = null;
        m_Instance = new DataMgr();
    }

    /// <summary>
    ///     更新用户勇士状态消息
    /// </summary>
    public void UpdateUserHeroState(int newHave)
    {
        EventSysteam.UpHeroStateMsg(newHave);
    }

    /// <summary>
    ///     更新用户信息
    /// </summary>
    public void UpdateUserInfo(UserGameData uInfo)
    {
        // User data is updated first, then LeagueData receives the league id from the same object,
        // so both hold the same league after one call.
        UserData.UpdateInfo(uInfo);

        LeagueData.UpdateUserLeagueID(uInfo.LeagueID);
    }

    /// <summary>
    ///     更新Vip等级
    /// </summary>
    public void UpdateUserVip(int vipLv)
    {
        // Each VIP setter ends with UpVipInfoMsg so VIP displays can refresh after the stored
        // value changes.
        UserData.VIPLv = vipLv;
        EventSysteam.UpVipInfoMsg();
    }

    /// <summary>
    ///     更新Vip积分
    /// </summary>
    public void UpdateUserVipPoint(long vipPoint)
    {
        UserData.VIPPoint = vipPoint;
        Log.D("UpdateUserVipPoint:{0}", vipPoint);
        EventSysteam.UpVipInfoMsg();
    }

    /// <summary>
    ///     更新Vip剩余时间
    /// </summary>
    /// <param name="vipTime"></param>
    public void UpdateUserVipSurplusTime(long vipTime)
    {
        // Stores the remaining VIP time, notifies VIP listeners and dispatches Camera_Zoom_Out
        // with argument 0, then restarts a local countdown that decrements UserData.VIPTime on
        // each timer tick.
        UserData.VIPTime = vipTime;
        EventSysteam.UpVipInfoMsg();
        EventMgr.Instance.DispatchEvent(new CoreEvent<int>(ECoreEventType.Camera_Zoom_Out, 0));
        // A running countdown is removed first; without this, every update would add another timer
        // and VIPTime would drop by more than one per tick.
        if (vipTimerId > 0)
        {
            TimerMgr.Instance.RemoveTimer(vipTimerId);
        }
        // On each tick the callback raises RaiseVipTimeChanged, then returns false once VIPTime is
        // at or below zero, and otherwise decrements VIPTime and returns true. With VIPTime 3,
        // three ticks decrement it to 0 and the fourth tick returns false; the event fires on all
        // four.
        vipTimerId = TimerMgr.Instance.AddTimer(() =>
                                                    {
                                                        EventSysteam.RaiseVipTimeChanged();
                                                        if (UserData.VIPTime <= 0)
                                                        {
                                                            return false;
                                                        }
                                                        UserData.VIPTime--;
                                                        return true;
                                                    },
                                                0f, 1.0f, 0f);
    }

    /// <summary>
    /// -1 means no countdown has been started; the removal in UpdateUserVipSurplusTime only runs
    /// for ids above 0.
    /// </summary>
    private int vipTimerId = -1;

    /// <summary>
    ///     更新玩家信息
    /// </summary>
    public void UpdatePlayerHeadIcoInfo(int icon_id, int end_time)
    {
        Log.DTag("player", "玩家头像id：{0},最后更新时间:{1}", icon_id, end_time);

        UserData.HeadID = icon_id;
        UserData.HeadIcoEndTime = Mathf.Clamp(end_time, 0, end_time);
        //处理UI登录界面头像，以及头像自动更新情况
        EventSysteam.UpPlayerHeadIco();
    }

    /// <summary>
    ///     更新用户登录天数
    /// </summary>
    /// <param name="loginTime"></param>
    public void UpdateUserContinueLoginTime(long loginTime)
    {
        UserData.ContinueLoginTime = loginTime;
    }

    /// <summary>
    ///     更新用户最大战力
    /// </summary>
    /// <param name="maxPower"></param>
    public void UpdateUserMaxPower(long maxPower)
    {
        UserData.MaxPower = maxPower;
    }

    /// <summary>
    ///     更新Gold
    /// </summary>
    public void UpdateUserGold(int gold)
    {
        UserData.Gold = gold;
    }

    /// <summary>
    ///     更新Name
    /// </summary>
    public void UpdateUserName(string UserName)
    {
        UserData.UserName = UserName;
    }

    /// <summary>
    ///     更新城池名称
    /// </summary>
    /// <param name="cityId"></param>
    /// <param name="name"></param>
    public void UpdateCityName(uint cityId, string name)
    {
        // An unknown castle id is ignored here; GetCastleInfoByGuid has already logged the miss.
        UserCastleInfo c = Instance.GetCastleInfoByGuid(cityId);
        if (c != null)
        {
            c.Name = name;
        }
    }
    /// <summary>
    ///     更新Power
    /// </summary>
    public void UpdateUserPower(long power)
    {
        UserData.Power = power;
    }

    /// <summary>
    ///     更新Level
    /// </summary>
    public void UpdateUserLevel(int level)
    {
        // Only a real increase over the stored level re-requests limited activities and reports
        // the new level to SoltaLor and UmengGameAnalysis; receiving the same or a lower level
        // skips those three calls.
        if (UserData.Level < level)
        {
            LimitActivitiesData.Instance.LimitActivitiesInfoRequest();
            SoltaLor.SendRoleInfo("levelUp");
            UmengGameAnalysis.SetUserLevel(level);
        }
        // The PlayerPrefs entry, the stored Level, the reward view and the seven-day state are
        // updated on every call, including repeats of the same level, and the seven-day check
        // reads the level just stored.
        PlayerPrefs.SetInt("_curLevel", level);
        UserData.Level = level;
        UIMgr.Instance.RewardViewMgr.UserLevelUpView(level);
        //主线任务达到6级开启7日活动活动信息数量
        SevenDayData.Instance.UpdataActivityState(UserData.Level);
    }

    /// <summary>
    /// 更新玩家周贡献
    /// </summary>
    /// <param name="arribute"></param>
    public void UpdateUserAttribute_TWeek(int arribute)
    {
        UserData.Alliance_Conri_TWeek = arribute;
    }
    /// <summary>
    /// 更新玩家周贡献上限
    /// </summary>
    /// <param name="arribute"></param>
    public void UpdateUserAttribute_TWeek_Max(int arribute)
    {
        UserData.Alliance_Conri_TWeek_Max = arribute;
    }

    /// <summary>
    /// 更新玩家日贡献
    /// </summary>
    /// <param name="arribute"></param>
    public void UpdateUserAttribute_TDay(int arribute)
    {
        UserData.Alliance_Conri_Day = arribute;
    }

    /// <summary>
    ///     更新玩家贡献值
    /// </summary>
    /// <param name="arribute"></param>
    public void UpdateUserAttribute_Num(int arribute)
    {
        // The member-info event is only dispatched while Alliance_City_Opened is true. Its int
        // argument is 0 here and 1 in UpdateUserExploit, which is the only difference between the
        // two dispatches.
        UserData.Alliance_Conri = arribute;
        if (Instance.AlliaCasDataMgr.Alliance_City_Opened)
        {
            EventMgr.Instance.DispatchEvent(new CoreEvent<int>(ECoreEventType.Alliance_Castle_MemberInfo, 0));
        }
    }

    /// <summary>
    /// 更新玩家功勋
    /// </summary>
    /// <param name="arribute"></param>
    public void UpdateUserExploit(int arribute)
    {
        UserData.Alliance_Explotit = arribute;
        if (Instance.AlliaCasDataMgr.Alliance_City_Opened)
        {
            EventMgr.Instance.DispatchEvent(new CoreEvent<int>(ECoreEventType.Alliance_Castle_MemberInfo, 1));
        }
    }

    /// <summary>
    ///     更新玩家协助联盟成员贡献值
    /// </summary>
    /// <param name="arribute"></param>
    public void Update_PLAYER_HELP_CONTRIBUTE(int arribute)
    {
        UserData.Alliance_Help_Donate = arribute;
    }
    /// <summary>
    ///     更新玩家任务贡献值
    /// </summary>
    /// <param name="arribute"></param>
    public void Update_PLAYER_TASK_CONTRIBUTE(int arribute)
    {
        UserData.Alliance_Task_Donate = arribute;
    }

    /// <summary>
    ///     更新玩家捐赠道具贡献值
    /// </summary>
    /// <param name="arribute"></param>
    public void Update_DONATE_ITEM_CONTRIBUTE(int arribute)
    {
        UserData.Alliance_Prop_Donate = arribute;
    }


    /// <summary>
    ///     更新玩家捐赠金币贡献值
    /// </summary>
    /// <param name="arribute"></param>
    public void Update_DONATE_GLOD_CONTRIBUTE(int arribute)
    {
        UserData.Alliance_Gold_Donate = arribute;
    }

    /// <summary>
    ///     更新玩家捐赠资源贡献值
    /// </summary>
    /// <param name="arribute"></param>
    public void Update_DONATE_RES_CONTRIBUTE(int arribute)
    {
        UserData.Alliance_Res_Donate = arribute;
    }



    /// <summary>
    ///     更新玩家资源信息
    /// </summary>
    /// <param name="curRes"></param>
    /// <param name="outRes"></param>
    /// <param name="stroRes"></param>
    public void UpdateHeroPoint(long curRes, int outRes, long stroRes, int protRes)
    {
        //更新人口信息
        UserData.HeroPoint.UpdateResNum(curRes, outRes, stroRes, protRes, 0);

        //如果加速界面已经打开，则更新加速消耗
        if (UIMgr.Instance.GetPage(EUIPage.UI_SpeedUp) != null)
        {
            // The speed-up page gets SpeedUp_Mon only while it is open. The expend value passed to
            // UpdateResNum above is always 0 for this resource.
            EventMgr.Instance.DispatchEvent(new CoreEvent<int>(ECoreEventType.SpeedUp_Mon, 0));
        }
    }

    /// <summary>
    ///     更新玩家联盟排名
    /// </summary>
    public void UpdateUserLeagueRank(int rank)
    {
        UserData.LeagueRank = rank;
    }

    /// <summary>
    ///     更新玩家联盟ID
    /// </summary>
    public void UpdateUser_LeagueId(int id)
    {
        // The int is cast to uint, so a negative value would wrap around to a very large id.
        UserData.LeagueID = (uint)id;
    }

    /// <summary>
    ///     更新玩家联盟TAG
    /// </summary>
    public void UpdateUser_LeagueTag(string _tag)
    {
        UserData.LeagueTag = _tag;
    }

    public void UpdateUser_LeagueHELP_NUM(int _tag)
    {
        UserData.Alliance_HELP_NUM = _tag;
    }

    public void UpdateUser_LeagueTIME_HELP_NUM(int _tag)
    {
        UserData.Alliance_TIME_HELP_NUM = _tag;
    }

    public void UpdateUser_LeagueCARD_HELP_NUM(int _tag)
    {
        UserData.Alliance_CARD_HELP_NUM = _tag;
    }

    public void UpdateUser_LeagueGIFT(int _tag)
    {
        UserData.Alliance_LEAGUE_GIFT = _tag;
    }  

    /// <summary>
    ///     更新用户引导状态
    /// </summary>
    /// <param name="step"></param>
    public void UpdateUserLessonStep(int step)
    {
        UserData.LessonStep = step;
    }

    /// <summary>
    /// Converts the enum values to ints for the request and adds the player's UserID.
    /// InitNetDataInfo uses city id 0 for player-wide attributes and CCastleGuid for castle ones; a
    /// call with no types still sends a request, with an empty list.
    /// </summary>
    public void SendUpdateAttributeMsg(uint cityId, params ATTR_MSG_TYPE[] aType)
    {
        var l = new List<int>();
        for (int i = 0; i < aType.Length; i++)
        {
            l.Add((int)aType[i]);
        }
        NetMgr.Instance.UINetCastleMsg.Send_Update_Attribute_Request(cityId, UserData.UserID, l);
    }

    /// <summary>
    /// 重新加载城池资源信息
    /// </summary>
    /// <param name="cityId">城堡ID</param>
    public void ReloadCityResInfo(uint cityId)
    {
        NetMgr.Instance.UINetCastleMsg.Send_GetCastleRes_Request(cityId); 
    }

    /// <summary>
    ///     更新魔法粉
    /// </summary>
    public void UpdateUserMagicDust(int mDust)
    {
        UserData.MagicDust = mDust;
    }

    #endregion

    #region UserCastleData数据接收

    /// <summary>
    ///     更新城池信息
    /// </summary>
    public void UpdateCastleInfo(UserCastleInfo info)
    {
        // The list is recreated if it was ever set to null, so the lookup and Add below never run
        // against a null list.
        if (CastlesInfo == null)
        {
            CastlesInfo = new List<UserCastleInfo>();
        }
        // For a known GUID the stored object is refreshed in place through UpdateBaseInfo, so
        // references to it held elsewhere stay current. For a new GUID the incoming object itself
        // is stored and a job sync is requested.
        if (CastlesInfo.Exists(Element => Element.GUID == info.GUID))
        {
            GetCastleInfoByGuid(info.GUID).UpdateBaseInfo(info);
        }
        else
        {
            CastlesInfo.Add(info);
            JobDataMgr.Instance.SyncJobRequest();
        }
    }

    /// <summary>
    /// 设置城池中的建筑信息
    /// </summary>
    /// <param name="cityId">城ID</param>
    /// <param name="bInfo">待添加的建筑信息</param>
    /// <returns>是否添加成功</returns>
    public bool SetCityBuilding(uint cityId, CityBuildInfo bInfo)
    {
        // Returns false when the castle is unknown; otherwise the result is whatever AddBuild
        // reports for the building's own LandID.
        bool b = false;

        UserCastleInfo c = GetCastleInfoByGuid(cityId);
        if (c != null)
        {
            b = c.AddBuild(bInfo.LandID, bInfo);
        }

        return b;
    }

    /// <summary>
    /// 设置城池中的土地信息
    /// </summary>
    /// <param name="cityId">城ID</param>
    /// <param name="lInfo">地格信息</param>
    /// <returns>是否添加土地信息成功</returns>
    public bool SetCityLand(uint cityId, CityLandInfo lInfo)
    {
        // Same shape as SetCityBuilding: false for an unknown castle, otherwise the result of
        // SetLand for the land id and state carried by lInfo.
        bool b = false;

        UserCastleInfo c = Instance.GetCastleInfoByGuid(cityId);
        if (c != null)
        {
            b = c.SetLand(lInfo.LandID, lInfo.State);
        }
        return b;
    }

    /// <summary>
    ///     立即设置某个地格上完成升级效果
    /// </summary>
    /// <param name="cityId">城ID</param>
    /// <param name="buildId">建筑ID</param>
    /// <param name="landId">地格ID</param>
    /// <returns>设置成功，返回真</returns>
    public bool ImmediateSetCityBuilding(uint cityId, int buildId, int landId)
    {
        // Returns false when the castle or land is unknown, true when an existing building was
        // switched, and the SetCityBuilding result when a new one was added.
        bool b = false;
        CityLandInfo li = GetCityLandInfo(cityId, landId);
        if (li != null)
        {
            // An existing building is switched in place to the new id in normal state. An empty
            // land gets a new CityBuildInfo through SetCityBuilding, and only that path can
            // request a job sync, when the new building is a tavern.
            if (li.Build != null)
            {
                li.Build.UpdateInfo(buildId, buildState.normal);
                b = true;
            }
            else
            {
                var buildInfo = new CityBuildInfo(buildId, landId, buildState.normal);
                b = SetCityBuilding(cityId, buildInfo);
                if (buildInfo.BuildType == BuildingType.btype_tavern)
                {
                    JobDataMgr.Instance.SyncJobRequest();
                }
            }
        }

        return b;
    }

    /// <summary>
    /// 重新加载主城建筑信息
    /// </summary>
    /// <param name="cityId">城ID</param>
    public void ReloadCityBuilding(uint cityId)
    {
        // Scene lands and land tags are cleared and CS_FinishCreateCityBuilds is dispatched before
        // the castle is checked, so the view is wiped even for an unknown id. Only a known castle
        // has its land data reset and the tile-build request sent.
        CitySceneMgr.Instance.ClearCityAllLand();
        UIMgr.Instance.ClearAllLandTag();
        EventMgr.Instance.DispatchEvent(new CoreEvent<bool>(ECoreEventType.CS_FinishCreateCityBuilds, true));

        UserCastleInfo c = GetCastleInfoByGuid(cityId);
        if (c != null)
        {
            ClearCityBuildLandInfo(cityId);
            NetMgr.Instance.UINetCastleMsg.Send_TileBuild_Request(cityId);
        }
    }

    /// <summary>
    /// 更新兵种/陷阱信息
    /// </summary>
    /// <param name="cityId">城池ID</param>
    /// <param name="tList">兵种/陷阱列表</param>
    /// <param name="queueType">更新类型</param>
    public void UpdateCityTroop(uint cityId, List<UserTroopInfo> tList, TimeQueueType queueType)
    {
        // Rebuilds the castle's army, trap and combined Troops collections from the server list.
        // Each entry is sorted into traps or armies using the fight_arms config, and Troops is
        // then refilled from both lists.
        UserCastleInfo c = GetCastleInfoByGuid(cityId);
        if (c != null)
        {
            // Only the list matching queueType is emptied first; the other keeps its entries.
            // Troops is cleared on every call and rebuilt from both lists below.
            if (queueType == TimeQueueType.Troop || queueType == TimeQueueType.Recover_Troop)
            {
                c.Armys.Clear();
            }
            if (queueType == TimeQueueType.Trap || queueType == TimeQueueType.Recover_Trap)
            {
                c.Traps.Clear();
            }
            c.Troops.Clear();

            var fight_arms_info = 
                ConfigMgr.Instance.getTable("fight_arms");
            string key = string.Empty;

            if (tList.Count > 0)
            {
                for (int i = 0; i < tList.Count; i++)
                {
                    key = tList[i].ID.ToString();
                    if (fight_arms_info.ContainsKey(key))
                    {
                        // An id whose fight_arms type value starts with the character 5 goes to
                        // Traps; every other id found in the table goes to Armys.
                        if (fight_arms_info[key]["type"].StartsWith("5"))
                        {
                            c.Traps.Add(tList[i]);
                        }
                        else
                        {
                            c.Armys.Add(tList[i]);
                        }
                    }
                    else
                    {
                        // An id absent from fight_arms is logged and dropped, so it reaches
                        // neither list nor Troops.
                        Log.E("==============收到未知兵种ID:{0}==============", tList[i].ID);
                    }
                }
            }

            // Troops maps an id string to its entry for both kinds. Traps are written last, so an
            // id present in both lists ends up pointing at the trap entry.
            for (int i = 0, j = c.Armys.Count; i < j; i++)
            {
                key = c.Armys[i].ID.ToString();
                c.Troops[key] = c.Armys[i];
            }

            for (int i = 0, j = c.Traps.Count; i < j; i++)
            {
                key = c.Traps[i].ID.ToString();
                c.Troops[key] = c.Traps[i];
            }
        }
    }

    /// <summary>
    /// 更新城池中和人口信息
    /// </summary>
    /// <param name="cityId">城池ID</param>
    /// <param name="curNum">当前人口数量</param>
    /// <param name="recNum">小时产量</param>
    /// <param name="stoNum">人口容量</param>
    public void UpdateCityPopu(uint cityId, long curNum, int recNum, long stoNum)
    {
        UserCastleInfo c = GetCastleInfoByGuid(cityId);
        if (c != null)
        {
            // The three values are written straight onto Res_popu; an unknown castle id leaves
            // everything unchanged.
            c.Res_popu.CurrentNum = curNum;
            c.Res_popu.OutputNum = recNum;
            c.Res_popu.StoreNum = stoNum;
        }
    }

    /// <summary>
    /// 更新城池内文化信息 实时产出
    /// </summary>
    /// <param name="cityId">城池ID</param>
    /// <param name="curNum">当前文化数量</param>
    /// <param name="hour_output">小时产量</param>
    /// <param name="output_add">追加数量</param>
    /// <param name="accumulated"></param>
    public void UpdateCityCulture(uint cityId, long curNum, int hour_output, int output_add, int accumulated)
    {
        UserCastleInfo c = GetCastleInfoByGuid(cityId);
        if (c != null)
        {
            // Culture has no storage cap, so StoreNum is set to long.MaxValue, while the protect
            // and expend slots carry accumulated and output_add.
            c.Res_culture.CurrentNum = curNum;
            c.Res_culture.OutputNum = hour_output;
            c.Res_culture.StoreNum = long.MaxValue;
            c.Res_culture.ProtectNum = accumulated;
            c.Res_culture.ExpendNum = output_add;
            // Once the numbers are stored, the first Follow_System bar of this castle, if one
            // exists and is still a live Unity object, refreshes its main-UI display.
            mProgressBar i = GetCityProgressBar(cityId, TimeQueueType.Follow_System);
            if (i)
            {
                i.SetMainUI_FollowSystem();
            }
        }
    }
    /// <summary>
    /// 更新金币和人口信息 time_type 赠送来源。1 建筑 2 科技 3 遗迹 4 王城
    /// </summary>
    /// <param name="cityId">城池ID</param>
    /// <param name="curNum">当前人口数量</param>
    /// <param name="hour_output">小时产量</param>
    public void UpdateCityRelicsOutput(uint cityId, Res_Type resType, long curNum, int hour_output)
    {
        UserCastleInfo c = GetCastleInfoByGuid(cityId);
        if (c != null)
        {
            // Only OutputGold and OutputPopulation are handled, both with an unlimited StoreNum;
            // any other resType leaves the castle untouched.
            switch (resType)
            {
                case Res_Type.OutputGold:                    
                    c.Res_OutputGold.CurrentNum = curNum;
                    c.Res_OutputGold.OutputNum = hour_output;
                    c.Res_OutputGold.StoreNum = long.MaxValue;
                    break;
                case Res_Type.OutputPopulation:
                    c.Res_OutputPopulation.CurrentNum = curNum;
                    c.Res_OutputPopulation.OutputNum = hour_output;
                    c.Res_OutputPopulation.StoreNum = long.MaxValue;
                    break;
                default:
                    break;
            }
          
        }
    }



    /// <summary>
    /// 更新城池中的资源基本信息
    /// </summary>
    /// <param name="cityId">城池ID</param>
    /// <param name="rType">资源类型</param>
    /// <param name="curRes">当前资源值</param>
    /// <param name="outRes">小时产量</param>
    /// <param name="stroRes">存储容量</param>
    /// <param name="protRes">保护值</param>
    /// <param name="expendRes">消耗性资源产出</param>
    public void UpdateCityRes(uint cityId, Res_Type rType, long curRes, int outRes, long stroRes, int protRes, int expendRes)
    {
        UserCastleInfo c = GetCastleInfoByGuid(cityId);
        if (c != null)
        {
            // Writes into the matching resource slot through UpdateResNum; a resource type without
            // a case, such as the relic outputs, is ignored here.
            switch (rType)
            {
                case Res_Type.food:
                    c.Res_food.UpdateResNum(curRes, outRes, stroRes, protRes, expendRes);
                    break;
                case Res_Type.wood:
                    c.Res_wood.UpdateResNum(curRes, outRes, stroRes, protRes, expendRes);
                    break;
                case Res_Type.stone:
                    c.Res_stone.UpdateResNum(curRes, outRes, stroRes, protRes, expendRes);
                    break;
                case Res_Type.iron:
                    c.Res_iron.UpdateResNum(curRes, outRes, stroRes, protRes, expendRes);
                    break;
                case Res_Type.sliver:
                    c.Res_sliver.UpdateResNum(curRes, outRes, stroRes, protRes, expendRes);
                    break;
                case Res_Type.magic:
                    c.Res_magic.UpdateResNum(curRes, outRes, stroRes, protRes, expendRes);
                    break;
            }
        }
    }

    /// <summary>
    /// 更新城池等级
    /// </summary>
    /// <param name="cityId">城池ID</param>
    /// <param name="level">新等级</param>
    /// <returns>是否更新成功</returns>
    public bool UpdateCityLevel(uint cityId, int level)
    {
        // Starts at true, so an unknown castle id reports success without changing anything; only
        // a found castle can make the result false, through UpdateLevel.
        bool b = true;
        UserCastleInfo c = GetCastleInfoByGuid(cityId);
        if (c != null)
        {
            b = c.UpdateLevel(level);
        }
        return b;
    }

    /// <summary>
    /// 更新城池类型
    /// </summary>
    /// <param name="cityId">城池ID</param>
    /// <param name="rType">新的类型</param>
    /// <returns>是否更新成功</returns>
    public bool UpdateCityRace(uint cityId, RaceType rType)
    {
        // Starts at false, unlike UpdateCityLevel. SC_UpdateCityRace is dispatched even for an
        // unknown castle, in which case its payload is null.
        bool b = false;
        UserCastleInfo c = GetCastleInfoByGuid(cityId);
        if (c != null)
        {
            b = c.UpdateRace(rType);
        }
        EventMgr.Instance.DispatchEvent(new CoreEvent<UserCastleInfo>(ECoreEventType.SC_UpdateCityRace, c));
        return b;
    }

    /// <summary>
    /// 更新城池状态
    /// </summary>
    /// <param name="cityId">城池ID</param>
    /// <param name="state">最新状态值</param>
    public void UpdateCityState(uint cityId, CastleState state)
    {
        UserCastleInfo c = GetCastleInfoByGuid(cityId);
        if (c != null)
        {
            c.State = state;
        }
    }

    /// <summary>
    /// 更新城池中的时间队列信息
    /// </summary>
    /// <param name="cityId">城池ID</param>
    /// <param name="type">队列类型</param>
    /// <param name="maxNum">最大队列数量</param>
    public void UpdateCityTimeQueueCount(uint cityId, TimeQueueType type, int maxNum)
    {
        UserCastleInfo c = GetCastleInfoByGuid(cityId);
        if (c != null)
        {
            // SetQueueMaxNum receives the queue type and new maximum unchanged; an unknown castle
            // id is skipped.
            c.SetQueueMaxNum(type, maxNum);
        }
    }
    /// <summary>
    /// 更新城池中的出征队伍上限信息
    /// </summary>
    public void UpdateCityMarchMaxCount(uint cityId, int count)
    {
        UserCastleInfo c = GetCastleInfoByGuid(cityId);
        if (c != null)
        {
            c.MaxMarchCount = count;
        }
    }
    /// <summary>
    /// 更新城池陷阱上限
    /// </summary>
    /// <param name="cityId"></param>
    /// <param name="value"></param>
    public void UpdateCityTrapMaxNum(uint cityId, long value)
    {
        // This and the setters that follow share one shape: look the castle up, write one field
        // when it is found, and otherwise do nothing beyond the lookup's own log line.
        UserCastleInfo c = Instance.GetCastleInfoByGuid(cityId);
        if (c != null)
        {
            c.TrapMaxNum = value;
        }
    }
    /// <summary>
    /// 更新城池兵种上限
    /// </summary>
    /// <param name="cityId"></param>
    /// <param name="value"></param>
    public void UpdateCityTroopMaxNum(uint cityId, long value)
    {
        UserCastleInfo c = Instance.GetCastleInfoByGuid(cityId);
        if (c != null)
        {
            c.TroopMaxNum = value;
        }
    }
    /// <summary>
    /// 更新城池伤兵上限
    /// </summary>
    /// <param name="cityId"></param>
    /// <param name="value"></param>
    public void UpdateCityHurtMaxNum(uint cityId, long value)
    {
        UserCastleInfo c = Instance.GetCastleInfoByGuid(cityId);
        if (c != null)
        {
            c.HurtMaxNum = value;
        }
    }

    /// <summary>
    /// 更新城池当前援助数量
    /// </summary>
    /// <param name="cityId"></param>
    /// <param name="value"></param>
    public void UpdateCityCurAid(uint cityId, long value)
    {
        UserCastleInfo c = Instance.GetCastleInfoByGuid(cityId);
        if (c != null)
        {
            c.Cur_Aid = value;
        }
    }

    /// <summary>
    /// 更新城池额外增加的重量
    /// </summary>
    /// <param name="cityId"></param>
    /// <param name="value"></param>
    public void UpdateCityWeightAdd(uint cityId, long value)
    {
        UserCastleInfo c = Instance.GetCastleInfoByGuid(cityId);
        if (c != null)
        {
            c.Weight_Add = value;
        }
    }

    /// <summary>
    /// 更新城池陷阱伤兵上限
    /// </summary>
    /// <param name="cityId"></param>
    /// <param name="value"></param>
    public void UpdateCityHurtTrapMaxNum(uint cityId, long value)
    {
        UserCastleInfo c = Instance.GetCastleInfoByGuid(cityId);
        if (c != null)
        {
            c.HurtTrapMaxNum = value;
        }
    }

    /// <summary>
    /// 更新城池兵种大小
    /// </summary>
    /// <param name="cityId"></param>
    /// <param name="value"></param>
    public void UpdateCityTroopSize(uint cityId, long value)
    {
        UserCastleInfo c = Instance.GetCastleInfoByGuid(cityId);
        if (c != null)
        {
            c.TroopSize = value;
        }
    }
    /// <summary>
    /// 更新兵种速度
    /// </summary>
    /// <param name="cityId"></param>
    /// <param name="value"></param>
    public void UpdateCityTroopSpeed(uint cityId, int value)
    {
        UserCastleInfo c = Instance.GetCastleInfoByGuid(cityId);
        if (c != null)
        {
            c.TroopSpeed = value;
        }
    }
    /// <summary>
    /// 更新陷阱大小
    /// </summary>
    /// <param name="cityId"></param>
    /// <param name="value"></param>
    public void UpdateCityTrapSize(uint cityId, long value)
    {
        UserCastleInfo c = Instance.GetCastleInfoByGuid(cityId);
        if (c != null)
        {
            c.TrapSize = value;
        }
    }
    /// <summary>
    /// 更行行军速度
    /// </summary>
    /// <param name="cityId"></param>
    /// <param name="value"></param>
    public void UpdateCityMarchSpeed(uint cityId, int value)
    {
        UserCastleInfo c = Instance.GetCastleInfoByGuid(cityId);
        if (c != null)
        {
            c.March_Speed_Increase = value;
        }
    }
    /// <summary>
    /// 更新怪物行军速度
    /// </summary>
    /// <param name="cityId"></param>
    /// <param name="value"></param>
    public void UpdateCityMonsterMarchSpeed(uint cityId, int value)
    {
        UserCastleInfo c = Instance.GetCastleInfoByGuid(cityId);
        if (c != null)
        {
            c.Monster_March_Speed_Increase = value;
        }
    }
    /// <summary>
    /// 更新运输量
    /// </summary>
    /// <param name="cityId"></param>
    /// <param name="value"></param>
    public void UpdateCity_MAX_AID_CAP(uint cityId, long value)
    {
        UserCastleInfo c = Instance.GetCastleInfoByGuid(cityId);
        if (c != null)
        {
            c.MAX_AID_CAP = value;
        }
    }
    /// <summary>
    /// 更新商队速度
    /// </summary>
    /// <param name="cityId"></param>
    /// <param name="value"></param>
    public void UpdateCityTradeMarchSpeed(uint cityId, int value)
    {
        UserCastleInfo c = Instance.GetCastleInfoByGuid(cityId);
        if (c != null)
        {
            c.Trade_March_Speed_Increase = value;
        }
    }

    /// <summary>
    /// 更新城池最大蛮族雇佣兵数量
    /// </summary>
    /// <param name="cityId"></param>
    /// <param name="value"></param>
    public void UpdateCityMaxHireNum(uint cityId, long value)
    {
        UserCastleInfo c = Instance.GetCastleInfoByGuid(cityId);
        if (c != null)
        {
            c.Max_Barbarian_Hire_Num = value;
        }
    }

    /// <summary>
    /// 更新城池当前可雇佣的蛮族雇佣兵数量
    /// </summary>
    /// <param name="cityId"></param>
    /// <param name="value"></param>
    public void UpdateCityCurHireNum(uint cityId, long value)
    {
        UserCastleInfo c = Instance.GetCastleInfoByGuid(cityId);
        if (c != null)
        {
            c.Left_Barbarian_Hire_Num = value;
        }
    }

    /// <summary>
    /// 更新城池最大联盟雇佣兵数量
    /// </summary>
    /// <param name="cityId"></param>
    /// <param name="value"></param>
    public void UpdateCityMaxLHireNum(uint cityId, long value)
    {
        UserCastleInfo c = Instance.GetCastleInfoByGuid(cityId);
        if (c != null)
        {
            c.Max_League_Hire_Num = value;
        }
    }

    /// <summary>
    /// 更新城池当前可雇佣的联盟雇佣兵数量
    /// </summary>
    /// <param name="cityId"></param>
    /// <param name="value"></param>
    public void UpdateCityCurLHireNum(uint cityId, long value)
    {
        UserCastleInfo c = Instance.GetCastleInfoByGuid(cityId);
        if (c != null)
        {
            c.Left_League_Hire_Num = value;
        }
    }

    /// <summary>
    ///     获取当前城池信息
    /// </summary>
    /// <returns>当前城池信息</returns>
    public UserCastleInfo GetCurCastleInfo()
    {
        // Resolves CCastleGuid. A miss is logged twice, once inside GetCastleInfoByGuid and once
        // here, and null is returned, so callers must handle null.
        UserCastleInfo c = null;

        c = GetCastleInfoByGuid(CCastleGuid);

        if (c == null)
        {
            Log.E("=============获取当前城池信息失败！============");
        }

        return c;
    }

    /// <summary>
    /// 获得城池信息
    /// </summary>
    /// <param name="guid">城池全球ID</param>
    /// <returns>城池信息</returns>
    public UserCastleInfo GetCastleInfoByGuid(uint guid)
    {        
        UserCastleInfo c = null;
        // Linear scan that stops at the first castle with a matching GUID; a miss logs an error
        // under the city tag and returns null.
        for (int i = 0; i < CastlesInfo.Count; i++)
        {
            if (CastlesInfo[i].GUID == guid)
            {
                c = CastlesInfo[i];
                break;
            }
        }
        if (c == null)
        {
            Log.ETag("city", "找不到相对应的城堡:{0}==============", guid);
        }
        return c;
    }

    /// <summary>
    /// 获取城堡总个数
    /// </summary>
    /// <param name="state">城堡类型</param>
    /// <returns>城堡总个数</returns>
    public int GetCastleCount(int state = 0)
    {
        // State 0 counts every castle, 1 counts Idle, 2 Dead and 3 Move; any other value matches
        // no case and gives 0. Example: castles Idle, Dead, Idle with state 1 give 2, with state 2
        // give 1.
        int count = 0;

        if (CastlesInfo != null)
        {
            if (state == 0)
            {
                count = CastlesInfo.Count;
            }
            else
            {
                for (int i = 0; i < CastlesInfo.Count; i++)
                {
                    switch (state)
                    {
                        case 1:
                            if (CastlesInfo[i].State == CastleState.Idle)
                            {
                                count++;
                            }
                            break;
                        case 2:
                            if (CastlesInfo[i].State == CastleState.Dead)
                            {
                                count++;
                            }
                            break;
                        case 3:
                            if (CastlesInfo[i].State == CastleState.Move)
                            {
                                count++;
                            }
                            break;
                    }
                }
            }
        }
        return count;
    }

    /// <summary>
    /// 获取第一个正常城ID
    /// </summary>
    /// <returns>城guid</returns>
    public uint GetNormalCastleID()
    {
        // Returns the GUID of the first Idle castle in list order, or 0 when no castle is Idle.
        uint id = 0;

        for (int i = 0; i < CastlesInfo.Count; i++)
        {
            if (CastlesInfo[i].State == CastleState.Idle)
            {                
                id = CastlesInfo[i].GUID;
                break;
            }
        }

        return id;
    }

    /// <summary>
    /// 获得城池中兵种数量
    /// </summary>
    /// <param name="guId"></param>
    /// <returns></returns>
    public int GetCityArmyCount(uint guId)
    {
        // Sums AllNum over every entry of Troops, armies and traps alike; an unknown castle or a
        // null Troops gives 0.
        int count = 0;
        UserCastleInfo uInfo = GetCastleInfoByGuid(guId);
        if (uInfo != null && uInfo.Troops != null)
        {
            foreach (var item in uInfo.Troops)
            {
                count += item.Value.AllNum;
            }
        }
        return count;
    }
    #endregion

    #region UserCastleData 内部建筑信息 土地信息

    /// <summary>
    /// 获得地格土地信息
    /// </summary>
    /// <param name="cityId"></param>
    /// <param name="landId"></param>
    /// <returns></returns>
    public CityLandInfo GetCityLandInfo(uint cityId, int landId)
    {
        // Null for an unknown castle or an unknown land id; the land miss is logged as a warning.
        UserCastleInfo cu = GetCastleInfoByGuid(cityId);
        CityLandInfo re = null;
        if (cu != null)
        {
            if (cu.CityLands.ContainsKey(landId))
            {
                re = cu.CityLands[landId];
            }
            else
            {
                Log.W("地格信息有误 LandID:{0}", landId);
            }
        }
        return re;
    }

    /// <summary>
    /// 刷新所有UpIcon
    /// </summary>
    /// <returns></returns>
    public void RefreshAllLandUpState()
    {
        // Works on the current castle and calls RefreshUpSpriteState on each land that holds a
        // building; empty lands are skipped.
        uint tempId = DataMgr.CCastleGuid;
        UserCastleInfo cu = Instance.GetCastleInfoByGuid(tempId);
        foreach (CityLandInfo li in cu.CityLands.Values)
        {
            if (li.Build != null)
            {
                li.Build.RefreshUpSpriteState();
            }
        }
    }

    /// <summary>
    /// 获得某个解锁中地格 信息
    /// </summary>
    /// <param name="cityId"></param>
    /// <returns></returns>
    public int GetCityUnlockingLandID(uint cityId)
    {
        // Returns the id of the first land in unlocking or wait state, in dictionary iteration
        // order; 0 means none was found or the castle is unknown.
        int id = 0;
        UserCastleInfo cu = GetCastleInfoByGuid(cityId);

        if (cu != null)
        {
            foreach (CityLandInfo li in cu.CityLands.Values)
            {
                if (li.State == landState.unlocking || li.State == landState.wait)
                {
                    id = li.LandID;
                    break;
                }
            }
        }
        return id;
    }

    /// <summary>
    /// 获取城池中的特定地格建筑信息
    /// </summary>
    /// <param name="cityId">城池ID</param>
    /// <param name="landId">地格ID</param>
    /// <returns>地建筑信息</returns>
    public CityBuildInfo GetCityBuildInfo(uint cityId, int landId)
    {
        // A null result covers three cases: unknown castle, unknown land id (logged as an error)
        // and a land that holds no building.
        CityBuildInfo bi = null;
        UserCastleInfo cu = GetCastleInfoByGuid(cityId);

        if (cu != null)
        {
            if (cu.CityLands.ContainsKey(landId))
            {
                bi = cu.CityLands[landId].Build;
            }
            else
            {
                Log.E("==========未找到对应地格信息！ CityID:{0} LandID:{1}===========", cityId, landId);
            }
        }
        return bi;
    }

    /// <summary>
    /// 获得城池中某种类型建筑数量
    /// </summary>
    /// <param name="cityId">城ID</param>
    /// <param name="bType">建筑类型</param>
    /// <returns>获得城池中某种类型建筑数量</returns>
    public int GetCityBuildCountByType(uint cityId, BuildingType bType)
    {
        // Counts the buildings on this castle's lands whose type equals bType; an unknown castle
        // gives 0.
        int re = 0;
        UserCastleInfo cu = GetCastleInfoByGuid(cityId);

        if (cu != null)
        {
            foreach (CityLandInfo li in cu.CityLands.Values)
            {
                if (li.Build != null && li.Build.BuildType == bType)
                {
                    re++;
                }
            }
        }
        return re;
    }

    /// <summary>
    /// 返回城池中建筑类型列表
    /// </summary>
    public System.Collections.Generic.Dictionary<BuildingType, int> GetBuildTypeList(uint cityId)
    {
        // Counts buildings per BuildingType; a type absent from the city has no key at all rather
        // than a 0 entry. Example: two buildings of type A and one of type B give A→2, B→1.
        System.Collections.Generic.Dictionary<BuildingType, int> re = new System.Collections.Generic.Dictionary<BuildingType, int>();
        UserCastleInfo cu = GetCastleInfoByGuid(cityId);

        if (cu != null)
        {
            CityBuildInfo b = null;
            foreach (CityLandInfo li in cu.CityLands.Values)
            {
                if (li.Build != null)
                {
                    b = li.Build;
                    if (!re.ContainsKey(b.BuildType))
                    {
                        re.Add(b.BuildType, 1);
                    }
                    else
                    {
                        re[b.BuildType]++;
                    }
                }
            }
        }
        return re;
    }

    public List<CityBuildInfo> GetCityBuildList(uint guid)
    {
        // Collects every building of the castle in land iteration order; an unknown castle gives
        // an empty list, never null.
        List<CityBuildInfo> re = new List<CityBuildInfo>();
        UserCastleInfo cu = GetCastleInfoByGuid(guid);

        if (cu != null)
        {
            CityBuildInfo b = null;
            foreach (CityLandInfo li in cu.CityLands.Values)
            {
                if (li.Build != null)
                {
                    b = li.Build;
                    re.Add(b);
                }
            }
        }
        return re;
    }
    /// <summary>
    /// 获得城池中某种类型建筑列表
    /// </summary>
    /// <param name="guid">城ID</param>
    /// <param name="bType">建筑类型</param>
    public List<CityBuildInfo> GetCityBuildListByType(uint guid, BuildingType bType)
    {
        // Same as GetCityBuildList but filtered by type; GetCanTrainNum relies on it to find the
        // barracks or trap buildings.
        List<CityBuildInfo> re = new List<CityBuildInfo>();
        UserCastleInfo cu = GetCastleInfoByGuid(guid);

        if (cu != null)
        {
            CityBuildInfo b = null;
            foreach (CityLandInfo li in cu.CityLands.Values)
            {
                if (li.Build != null)
                {
                    if (li.Build.BuildType == bType)
                    {
                        b = li.Build;
                        re.Add(b);
                    }
                }
            }
        }

        return re;
    }

    /// <summary>
    /// 返回城池中建筑数量列表
    /// </summary>
    public System.Collections.Generic.Dictionary<int, int> GetBuildNumList(uint cId)
    {
        // Counts by BuildID rather than by type, so two buildings of one type with different ids
        // get separate entries.
        System.Collections.Generic.Dictionary<int, int> re = new System.Collections.Generic.Dictionary<int, int>();
        UserCastleInfo cu = GetCastleInfoByGuid(cId);

        if (cu != null)
        {
            foreach (CityLandInfo li in cu.CityLands.Values)
            {
                if (li.Build != null)
                {
                    if (!re.ContainsKey(li.Build.BuildID))
                    {
                        re.Add(li.Build.BuildID, 1);
                    }
                    else
                    {
                        re[li.Build.BuildID]++;
                    }
                }
            }
        }

        return re;
    }

    /// <summary>
    /// 获取当前城池中最大的建筑信息
    /// </summary>
    /// <param name="bType">建筑类型</param>
    /// <returns>当前城池中最大的建筑信息</returns>
    public CityBuildInfo GetHighestLvBuild(BuildingType bType)
    {
        // Scans only the current castle. The comparison is strictly greater, so among equal levels
        // the first building met wins, and a building at level 0 is never returned.
        CityBuildInfo re = null;

        UserCastleInfo cu = GetCurCastleInfo();
        if (cu != null)
        {
            int lv = 0;
            foreach (CityLandInfo li in cu.CityLands.Values)
            {
                if (li.Build != null && li.Build.BuildType == bType && li.Build.BuildLv > lv)
                {
                    lv = li.Build.BuildLv;
                    re = li.Build;
                }
            }
        }

        return re;
    }

    /// <summary>
    /// 获取当前城池中指定建筑类型的最大的建筑等级
    /// </summary>
    /// <param name="bType">建筑类型</param>
    /// <returns>建筑等级</returns>
    public int GetHighestLvByBuildType(BuildingType bType)
    {
        // Raw level of the highest building of that type, or 0 when the current castle has none.
        int r = 0;
        CityBuildInfo b = GetHighestLvBuild(bType);
        if (b != null)
        {
            r = b.BuildLv;
        }
        return r;
    }

    /// <summary>
    /// 获取当前城池中指定建筑类型的最大的建筑等级
    /// </summary>
    /// <param name="bType">建筑类型</param>
    /// <returns>有效建筑等级</returns>
    public int GetHighestBuildLv(BuildingType bType)
    {
        // Counts a building whose state is anything but normal as one level lower. Example: a
        // level-5 building in another state yields 4 here, while GetHighestLvByBuildType still
        // returns 5.
        int r = 0;
        CityBuildInfo b = GetHighestLvBuild(bType);
        if (b != null)
        {
            if (b.State == buildState.normal)
            {
                r = b.BuildLv;
            }
            else
            {
                r = b.BuildLv - 1;
            }
        }
        return r;
    }

    /// <summary>
    /// 获取当前城池中指定建筑ID的建筑对象
    /// </summary>
    public CityBuildInfo GetLandByBuilding(int buildingId)
    {
        // Returns the first building in the current castle whose BuildID matches, or null when
        // none does or the castle is unknown.
        UserCastleInfo c = Instance.GetCurCastleInfo();
        if (c != null)
        {
            foreach (CityLandInfo cityLandInfo in c.CityLands.Values)
            {
                if (cityLandInfo.Build != null && cityLandInfo.Build.BuildID == buildingId)
                {
                    return cityLandInfo.Build;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 获取当前城池中指定建筑类型的最大的建筑等级
    /// </summary>
    /// <param name="bType">建筑类型</param>
    /// <returns>建筑等级</returns>
    public int GetHighestLvByBuildType(int bType)
    {
        // Casts the int to BuildingType and defers to the typed overload.
        return GetHighestLvByBuildType((BuildingType)bType);
    }

    /// <summary>
    ///     获取可以训练的兵种数量
    /// </summary>
    /// <param name="bType"></param>
    /// <returns></returns>
    public long GetCanTrainNum(BuildingType bType, int aId)
    {
        // Adds up the per-building training capacity of the matching buildings in the current
        // castle and then applies the castle's flat and percentage bonuses; 0 when there is no
        // current castle.
        long re = 0;
        UserCastleInfo uc = GetCurCastleInfo();

        if (uc != null)
        {
            string fID = string.Empty;
            //所要求的兵营最小等级
            int k = 0;
            // k is the minimum building level needed for this unit in fight_arms; if the value
            // does not parse, TryParse leaves 0 and every building of the type qualifies.
            int.TryParse(ConfigMgr.Instance.getValue(aId, "barrackslv", "fight_arms"), out k);
            List<CityBuildInfo> bl = GetCityBuildListByType(uc.GUID, bType);

            CityBuildInfo cityBuildInfo = null;
            // Barracks read the func_3 column of city_building_func_c; any other building type
            // reads func_3_2.
            string type = bType == BuildingType.btype_barracks ? "func_3" : "func_3_2";

            for (int i = 0; i < bl.Count; i++)
            {
                cityBuildInfo = bl[i];
                // Each building at or above level k adds its capacity value, found through its
                // function_id; int.Parse throws if that value is not a number.
                if (k <= cityBuildInfo.BuildLv)
                {
                    fID = ConfigMgr.Instance.getValue(cityBuildInfo.BuildID.ToString(), "function_id", "city_building", true);
                    string inc = ConfigMgr.Instance.getValue(fID, type, "city_building_func_c", true);
                    re += int.Parse(inc);
                }
            }
            // The flat bonus is added before the percentage, which is in parts of 10000, and the
            // product is truncated to an integer. Example: buildings sum 200, army_train 50,
            // army_train_scale 2000 give 12000/10000 × 250 = 300; traps use trap_build and
            // trap_build_scale the same way.
            if (bType.Equals(BuildingType.btype_barracks))
            {
                re = (int)((10000 + uc.BuffAttri.army_train_scale) / 10000f * (re + uc.BuffAttri.army_train));
                
            }
            else
            {
                re = (int)((10000 + uc.BuffAttri.trap_build_scale) / 10000f * (re + uc.BuffAttri.trap_build));
            }
        }

        return re;
    }

    /// <summary>
    /// 获取部族可解锁数据
    /// </summary>
    /// <param name="rType"></param>
    /// <returns></returns>
    public RaceInfo GetUnlockRaceInfo(RaceType rType)
    {
        // Returns the first entry of raceUnlockInfo with the given race type, or null if none
        // matches or the list was never assigned.
        RaceInfo ri = null;
        if (raceUnlockInfo != null)
        {
            foreach (RaceInfo i in raceUnlockInfo)
            {
                if (i.rType == rType)
                {
                    ri = i;
                    break;
                }
            }
        }

        return ri;
    }

    /// <summary>
    /// 更新城池Buff整条属性
    /// </summary>
    /// <param name="cityId">城池ID</param>
    /// <param name="attId">属性ID</param>
    /// <param name="value">属性值</param>
    /// <param name="valueAdd">lower属性值</param>
    public void UpdateCityBuffAttri(uint cityId, int attId, int value, long valueAdd)
    {
        // Passes the attribute id, value and lower value straight to BuffAttri; an unknown castle
        // is skipped.
        UserCastleInfo c = GetCastleInfoByGuid(cityId);
        if (c != null)
        {
            c.BuffAttri.UpdataValue(attId, value, valueAdd);
        }
    }

    /// <summary>
    /// 当前城池Buff 再次属性 字符串 加public 测试将兵营属性暂时放在这里？
    /// </summary>
    /// <param name="cityId">城池ID</param>
    /// <param name="key">属性</param>
    /// <param name="value">属性值</param>
    public void UpdateCityBuffAttri(uint cityId, string key, int value)
    {
        UserCastleInfo c = GetCastleInfoByGuid(cityId);
        if (c != null)
        {
            // String-keyed variant that updates one entry through UpdataArmyLower instead of a
            // numbered attribute.
            c.BuffAttri.UpdataArmyLower(key, value);
        }
    }
    #endregion

    #region UserCastleData 时间队列信息

    /// <summary>
    /// 获取城池中指定时间队列
    /// </summary>
    /// <param name="cityId">城池ID</param>
    /// <param name="tType">时间队列 类型</param>
    /// <returns>指定时间队列信息</returns>
    public TimeQueueData GetCityTimeQueue(uint cityId, TimeQueueType tType)
    {
        // Null when the castle is unknown; otherwise whatever the castle's GetTimeQueue returns
        // for the type.
        TimeQueueData td = null;
        UserCastleInfo cc = GetCastleInfoByGuid(cityId);
        if (cc != null)
        {
            td = cc.GetTimeQueue(tType);
        }
        return td;
    }

    /// <summary>
    /// 添加时间队条信息
    /// </summary>
    /// <param name="barInfo">队列信息</param>
    public void AddCityTimeQueue(BarInfo barInfo)
    {
        // March bars go through extra handling: hero position, the separate queue for returning
        // marches, and detail requests or events. Every bar belonging to the current castle may
        // then get a timer or an SC_AddTimeQueueBar event.
        if (barInfo.Type == TimeQueueType.March)
        {
            //修改英雄状态
            uint tt = barInfo.MarchBarInfo.HeroID;
            // A hero that is on its way out or back gets its position set to this bar's march id;
            // heroes in other states are left alone.
            int i = HeroMgr.Instance.heroGroup.FindIndex(item => item.heroID == tt);
            if (i > -1)
            {
                proto.new_message.HeroInfo hi = HeroMgr.Instance.heroGroup[i];

                if (hi.heroState == (int)ARMY_DATA_STATE.SENDING || hi.heroState == (int)ARMY_DATA_STATE.BACK)
                {
                    hi.heroPos = barInfo.MarchBarInfo.marchID;
                }
            }

            // A returning march first loses its old bar in the March queue and is then stored
            // through Add_MB_TimeQueueBar rather than AddTimeQueueBar.
            if (Judge_March_Back(barInfo.MarchBarInfo.MType))
            {
                //每次英雄回军，要更改回军时间，把原先的时间队列删掉. 把要更新的时间队列放 到另一个里面。
                Instance.RemoveTimeQueue(barInfo.CGuID, TimeQueueType.March, barInfo.BarID);
                GetCastleInfoByGuid(barInfo.CGuID).Add_MB_TimeQueueBar(barInfo);
            }
            else
            {
                GetCastleInfoByGuid(barInfo.CGuID).AddTimeQueueBar(barInfo);
            }
            //判断是否需要请求详细信息
            if (barInfo.MarchBarInfo.MType == march_Type.resource_stay || barInfo.MarchBarInfo.MType == march_Type.excavate_relic_stay)
            {
                // Resource and relic-excavation stays request detail info from the server instead
                // of dispatching CA_AddTimeQueueBar at this point.
                NetMgr.Instance.UINetCastleMsg.Send_Resource_DetailInfo_Request(barInfo.CGuID, barInfo.BarID, true);
            }
            else
            {
                EventMgr.Instance.DispatchEvent(new CoreEvent<BarInfo>(ECoreEventType.CA_AddTimeQueueBar, barInfo));
            }
        }
        else
        {
            GetCastleInfoByGuid(barInfo.CGuID).AddTimeQueueBar(barInfo);
        }

        // The remaining steps, apart from the final march check, only apply to bars of the castle
        // currently logged in.
        if (barInfo.CGuID == DataMgr.CCastleGuid)
        {
            if (barInfo.Type == TimeQueueType.March && (barInfo.MarchBarInfo.MType == march_Type.march_massing_stay || barInfo.MarchBarInfo.MType == march_Type.mass_prepare))
            {
                // Mass gathering and preparation bars get a timer that adds one to PassSeds on
                // each tick until it reaches Seconds; with Seconds 30 and PassSeds 28 two ticks
                // increment it and the third returns false.
                TimerMgr.Instance.AddTimer(() =>
                {
                    if (barInfo.Seconds > barInfo.PassSeds)
                    {
                        barInfo.PassSeds++;
                        return true;
                    }
                    return false;
                },
                                               0.0f, 1.0f, 0f);
            }
            //驻扎行军队列 不用执行此委托
            else if ((barInfo.Type == TimeQueueType.March && (barInfo.MarchBarInfo.MType == march_Type.station_stay || barInfo.MarchBarInfo.MType == march_Type.aid_army_stay)) || barInfo.Type == TimeQueueType.Change_Race)
            {

            }

            else
            {
                // Station and aid-army stays and Change_Race bars, caught by the empty branch
                // above, get no SC_AddTimeQueueBar; all other bars of the current castle do.
                EventMgr.Instance.DispatchEvent(new CoreEvent<BarInfo>(ECoreEventType.SC_AddTimeQueueBar, barInfo));
            }
        }

        if (barInfo.Type == TimeQueueType.March)
        {
            // Any march bar, for any castle, makes the main UI re-check marches.
            EventMgr.Instance.DispatchEvent(new CoreEvent<bool>(ECoreEventType.Main_UI_CHECK_MARCH, true)); 
        }
    }

    /// <summary>
    /// 收到完成时间队列
    /// </summary>
    /// <param name="cityId">城池ID</param>
    /// <param name="type">队列类型</param>
    /// <param name="barId">队列ID </param>
    public void FinishCityTimeQueue(uint cityId, TimeQueueType type, ulong barId, int land = 0)
    {
        // Delete_Build clears the building on that land first and then also runs the general
        // branch below, because it is neither Change_Race nor Recruit_Army.
        if (type == TimeQueueType.Delete_Build)
        {
            CitySceneMgr.Instance.ClearCityBuild(cityId, land, true);
        }

        if (type == TimeQueueType.Change_Race)
        {
            // For Change_Race the bar id carries the new race value, cast to RaceType both for the
            // data update and for the notice text.
            DataMgr.Instance.UpdateCityRace(cityId, (RaceType)barId);
            if (cityId == DataMgr.CCastleGuid)
            {
                EventMgr.Instance.DispatchEvent(new CoreEvent<int>(ECoreEventType.Camera_Zoom_Out, 2));
                CitySceneMgr.Instance.ClearCityBuild(cityId, 14, true);
            }
            UIMgr.Instance.AddMainUINotify(string.Format(I18N.T("prompt_info_19"), ((RaceType)barId)));

            // Change_Race and Recruit_Army bars are removed here; bars of other types stay in
            // their queue and are only announced through SC_FinishedTimeQueue.
            RemoveTimeQueue(cityId, type, barId);
        }
        else if (type == TimeQueueType.Recruit_Army)
        {
            RemoveTimeQueue(cityId, type, barId);

            //报告app征兵完成
            EventSysteam.Raise_callup_complete();
        }
        else
        {
            // Only the current castle's bars are announced, and only when the bar still has a
            // progress object; otherwise an error is logged.
            if (cityId == DataMgr.CCastleGuid)
            {
                var barInfo = GetCityTimeBarInfo(cityId, type, barId);
                if (barInfo != null && barInfo.BarObj != null)
                {
                    EventMgr.Instance.DispatchEvent(new CoreEvent<mProgressBar>(ECoreEventType.SC_FinishedTimeQueue, barInfo.BarObj));
                }
                else
                {
                    Log.E("未能获取指定队列信息！ City:{0} Type:{1} ID:{2}", cityId, type.ToString(), barId);
                }
            }
        }        
    }

    /// <summary>
    /// 移除时间队列
    /// </summary>
    /// <param name="cityId">城池ID</param>
    /// <param name="tType">队列类型</param>
    /// <param name="tqueueID">队列ID</param>
    public void RemoveTimeQueue(uint cityId, TimeQueueType tType, ulong tqueueID)
    {
        // Returns early, with no events, when the castle is unknown.
        TimeQueueData tq = DataMgr.Instance.GetCityTimeQueue(cityId, tType);
        if (tq == null)
        {
            return;
        }
        Dictionary<ulong, BarInfo> bList = tq.UIBars;
        if (bList != null && bList.ContainsKey(tqueueID))
        {
            mProgressBar p = bList[tqueueID].BarObj;

            // The progress object is taken out and the entry's reference cleared before removal;
            // the delete event then hands that object, which can be null, to listeners.
            bList[tqueueID].BarObj = null;
            bList.Remove(tqueueID);
            EventMgr.Instance.DispatchEvent(new CoreEvent<mProgressBar>(ECoreEventType.SC_DeleteTimeQueue, p));
            Log.W("时间队列删除成功！ Type:{0} ID:{1}", tType.ToString(), tqueueID);
        }
        else
        {
            Log.W("未找到对应ID时间队列信息！ Type:{0} ID:{1}", tType.ToString(), tqueueID);
        }

        if (tType == TimeQueueType.March)
        {
            // The ulong id is narrowed to uint for the clear-bars event. For march queues both
            // events are dispatched whether or not the entry existed.
            EventMgr.Instance.DispatchEvent(new CoreEvent<uint>(ECoreEventType.Main_UI_CLEAR_BARS, (uint)tqueueID));
            EventMgr.Instance.DispatchEvent(new CoreEvent<bool>(ECoreEventType.Main_UI_CHECK_MARCH, true));
        }
    }

    public BarInfo GetCityTimeBarInfo(uint cityId, TimeQueueType type, ulong bId)
    {
        // Null when the castle is unknown or the queue has no bar with that id.
        BarInfo bi = null;
        UserCastleInfo cc = GetCastleInfoByGuid(cityId);
        if (cc != null)
        {
            Dictionary<ulong, BarInfo> bList = cc.GetTimeQueue(type).UIBars;
            if (bList != null && bList.ContainsKey(bId))
            {
                bi = bList[bId];
            }
        }

        return bi;
    }

    /// <summary>
    /// Returns the progress object of the first bar in the queue's key order, or null when the
    /// castle is unknown or the queue is empty; UpdateCityCulture uses it for the Follow_System
    /// bar.
    /// </summary>
    public mProgressBar GetCityProgressBar(uint cityId, TimeQueueType type)
    {
        BarInfo bi = null;
        UserCastleInfo cc = GetCastleInfoByGuid(cityId);
        if (cc != null)
        {
            Dictionary<ulong, BarInfo> bList = cc.GetTimeQueue(type).UIBars;
            List<ulong> bids = new List<ulong>(bList.Keys);

            for (int i = 0, j = bids.Count; i < j; i++)
            {
                bi = bList[bids[i]];
                break;
            }
        }
        if (bi == null)
        {
            return null;
        }
        return bi.BarObj;
    }

    /// <summary>
    /// Unlike GetCityTimeBarInfo this logs a warning when the bar or its progress object is
    /// missing, and returns null in that case.
    /// </summary>
    public mProgressBar GetCityProgressBar(uint cityId, TimeQueueType type, ulong bId)
    {
        mProgressBar mb = null;
        UserCastleInfo uc = GetCastleInfoByGuid(cityId);
        if (uc != null)
        {
            BarInfo bar = GetCityTimeBarInfo(cityId, type, bId);
            if (bar != null && bar.BarObj != null)
            {
                mb = bar.BarObj;
            }
            else
            {
                Log.W(String.Format("========未能获取城池中主界面进度条信息！Bar_Type:{0} Bar_ID:{1}=========", type.ToString(), bId));
            }
        }
        return mb;
    }

    /// <summary>
    /// 获取要绑定到主界面上的进度条
    /// </summary>
    /// <param name="cityId">城池ID</param>
    /// <returns>已经排序好的主界面进度条</returns>
    public List<mProgressBar> SortCityTimebar(uint cityId)
    {
        // Collects the progress objects of every time queue of the castle into one list for the
        // main view; null when the castle is unknown.
        List<mProgressBar> ml = null;
        UserCastleInfo uc = GetCastleInfoByGuid(cityId);
        if (uc != null)
        {
            List<mProgressBar> mlFree = new List<mProgressBar>();
            List<mProgressBar> mlNor = new List<mProgressBar>();
            List<TimeQueueData> tList = uc.TimeQueues;
            mProgressBar pb = null;

            for (int j = 0; j < tList.Count; j++)
            {
                // Each queue is sorted before its bars are read, so bars keep that sorted order
                // within their group.
                tList[j].SortTimeQueue();
                List<ulong> bl = new List<ulong>(tList[j].UIBars.Keys);
                for (int i = 0; i < bl.Count; i++)
                {
                    pb = tList[j].UIBars[bl[i]].BarObj;
                    if (pb != null)
                    {
                        // Free, Levelup, Help and Finish bars go into the front group and
                        // everything else follows. Example: if after sorting queue A holds Nor1
                        // then Free1 and queue B holds Free2, the result is Free1, Free2, Nor1.
                        if (pb.barMode == TimeBarMode.Free || pb.barMode == TimeBarMode.Levelup || pb.barMode == TimeBarMode.Help || pb.barMode == TimeBarMode.Finish)
                        {
                            //直接显示在上层的进度条的信息
                            mlFree.Add(pb);
                        }
                        else
                        {
                            mlNor.Add(pb);
                        }
                    }
                }
                // ml is rebuilt after each queue from the groups gathered so far, so the list left
                // after the last queue holds every bar; a castle with no queues returns null.
                ml = new List<mProgressBar>();
                for (int i = 0; i < mlFree.Count; i++)
                {
                    ml.Add(mlFree[i]);
                }
                for (int i = 0; i < mlNor.Count; i++)
                {
                    ml.Add(mlNor[i]);
                }
            }
        }

        return ml;
    }

    /// <summary>
    /// 清空时间队列
    /// </summary>
    /// <param name="cityId">城池ID</param>
    public void ClearCityTimeQueue(uint cityId)
    {
        Log.D("ClearCityTimeQueue cityId{0}", cityId);
        UserCastleInfo cu = GetCastleInfoByGuid(cityId);
        List<BarInfo> l = null;

        if (cu != null)
        {
			for (int i = 0; i < cu.TimeQueues.Count; i++) 
			{
                if ( cu.TimeQueues[i].UIBars != null )
				{
                    // Values are copied into a list before objects are destroyed, and the
                    // dictionary is cleared only after each live bar has run
                    // OnDeletTimeBarFinished and been destroyed immediately.
                    l = new List<BarInfo>(cu.TimeQueues[i].UIBars.Values);

                    for (int x = 0, y = l.Count; x < y; x++)
                    {
                        if (l[x].BarObj)
                        {
                            l[x].BarObj.OnDeletTimeBarFinished();
                            UnityEngine.Object.DestroyImmediate(l[x].BarObj.gameObject);
                        }
                    }

				    cu.TimeQueues[i].UIBars.Clear();
				}
			}
        }
    }
    #endregion

    /// <summary>
    /// 清空城池建筑土地信息
    /// </summary>
    /// <param name="cityId">城池ID</param>
    public void ClearCityBuildLandInfo(uint cityId)
    {
        // Keeps every land entry but resets each to locked with no building; ReloadCityBuilding
        // calls this before requesting fresh tile data from the server.
        UserCastleInfo cu = GetCastleInfoByGuid(cityId);

        if (cu != null)
        {
            foreach (CityLandInfo li in cu.CityLands.Values)
            {
                li.Build = null;
                li.State = landState.locked;
            }
        }
    }

    /// <summary>
    /// 重新加载城堡时间队列
    /// </summary>
    public void ReloadCityTimeQueue(uint cityId)
    {
        // Time queues are requested only for cityId, but march info is requested for every castle
        // in CastlesInfo; nothing is sent when cityId is unknown.
        UserCastleInfo cu = GetCastleInfoByGuid(cityId);

        if (cu != null)
        {
            NetMgr.Instance.UINetCastleMsg.Send_GetTimeQueue_Request(cityId);
            for (int i = 0; i < CastlesInfo.Count; i++)
            {
				NetMgr.Instance.UINetCastleMsg.Send_GetCityMarchInfo_Request(CastlesInfo[i].GUID, (uint)UIUsefulTool.Get_EventType.ETHtoPM);
            }
        }
    }

    /// <summary>
    /// 模拟队列完成 减少时间
    /// </summary>
    /// <param name="cityId">城池ID</param>
    /// <param name="type">队列类型</param>
    /// <param name="bId">队列ID</param>    
    /// <param name="leftTime">剩余时间</param>
    public void InternalChangeTimeEffect(uint cityId, TimeQueueType type, ulong bId, int leftTime)
    {
        BarInfo bar = GetCityTimeBarInfo(cityId, type, bId);
        if (bar != null)
        {
            // Passes the bar's Seconds minus leftTime to UpdateBarTime; Seconds 600 and leftTime
            // 120 give 480. The progress object, if any, then refreshes its position.
            bar.UpdateBarTime(bar.Seconds - leftTime);
            if (bar.BarObj != null)
            {
                bar.BarObj.RefreshMove(true);
            }

            // Troop, trap, develop and task speed-up types dispatch their own refresh event first;
            // ImmediateFinishTimeQueue then goes out for every type once the bar exists.
            switch (type)
            {
                case TimeQueueType.Troop:
                case TimeQueueType.Trap:
                    EventMgr.Instance.DispatchEvent(new CoreEvent<int>(ECoreEventType.Refresh_MainView, 0));
                    break;
                case TimeQueueType.Develop:
                    EventMgr.Instance.DispatchEvent(new CoreEvent<int>(ECoreEventType.Build_List_view, 0));
                    break;
                case TimeQueueType.Daily_Task_Speed_Up:
                case TimeQueueType.League_Task_Speed_Up:
                case TimeQueueType.Vip_Task_Speed_Up:
                    EventMgr.Instance.DispatchEvent(new CoreEvent<int>(ECoreEventType.JobRefreshTime, (int)leftTime));
                    break;
            }
            EventMgr.Instance.DispatchEvent(new CoreEvent<int>(ECoreEventType.ImmediateFinishTimeQueue, (int)type));
        }
    }

    /// <summary>
    ///  出征行军进度条 方法
    /// </summary>
    /// <param name="cId"></param>
    /// <param name="mId"></param>
    /// <returns></returns>
    public BarInfo GetCitymarchBarInfoByID(uint cId, ulong mId)
    {

        // Looks up a march bar by id in the castle's March queue; null when the queue has no such
        // id.
        BarInfo bi = null;
        Dictionary<ulong, BarInfo> bList = GetCityTimeQueue(cId, TimeQueueType.March).UIBars;

        if (bList != null && bList.ContainsKey(mId))
        {
            bi = bList[mId];
        }
        return bi;
    }

    /// <summary>
    /// 立即设置某个地格上完成升级效果
    /// </summary>
    /// <param name="cityId">城ID</param>
    /// <param name="buildId">建筑ID</param>
    /// <param name="landId">地格ID</param>
    public void ImmediatelyFinishTimequeue_Building(uint cityId, int buildId, int landId)
    {
        // Updates the data first; scene view, level-up effect and land tag refresh follow only for
        // the current castle.
        ImmediateSetCityBuilding(cityId, buildId, landId);
        if (cityId == DataMgr.CCastleGuid)
        {
            CitySceneMgr.Instance.SetBuildingView(cityId, landId);
            CitySceneMgr.Instance.SetBuildLvUpEffect(buildId, landId);
            // 清空建造结束Tag
            EventMgr.Instance.DispatchEvent(new CoreEvent<bool>(ECoreEventType.SC_UpdateAllLandTag, true));
        }
    }

    /// <summary>
    /// 立即设置某个地格上完成解锁效果
    /// </summary>
    /// <param name="cityId">城ID</param>
    /// <param name="landId">地格ID</param>
    public void ImmediatelyFinishTimequeue_UnlockLand(uint cityId, int landId)
    {
        // The land id doubles as the bar id. A bar with a live progress object means nothing needs
        // doing; otherwise the land goes to wait state, is tagged, and gets a new bar through
        // AddCityTimeQueue so the normal add path and its events run.
        BarInfo bi = GetCityTimeBarInfo(cityId, TimeQueueType.UnlockLand, (ulong)landId);

        if (bi != null && bi.BarObj != null)
        {
        }
        else
        {
            //获取对应的地格信息
            CityLandInfo li = Instance.GetCityLandInfo(cityId, landId);
            li.State = landState.wait;
            UIMgr.Instance.SetLocklandTag(li);
            bi = new BarInfo((ulong)li.LandID, cityId, li);

            //将预约放在进度条中，目的是让英雄可以到达那地方
            AddCityTimeQueue(bi);
        }
    }

    /// <summary>
    ///  马上完成科技升级
    /// </summary>
    /// <param name="cityId">城池ID</param>
    /// <param name="techId">科技ID</param>
    public void ImmediatelyFinishTimequeue_Develop(uint cityId, int techId)
    {
        // Builds a CityTechInfo for the tech and castle, hands it to TechMgr and broadcasts the
        // same object through SC_UpdateTechState.
        CityTechInfo ct = new CityTechInfo(techId, cityId, 1);
        TechMgr.AddTechInfo(ct);

        EventMgr.Instance.DispatchEvent(new CoreEvent<CityTechInfo>(ECoreEventType.SC_UpdateTechState, ct));
    }

    #region 玩家所相关的出征队列
    /// <summary>
    /// Returns the first march, in dictionary order, that targets the point with the given type, or
    /// null.
    /// </summary>
    public marchinfo GetmarchInfoByTargetPos(Vctor2 Target, march_Type type)
    {
        if (marchingInfoDictionary != null)
        {
            foreach (marchinfo item in marchingInfoDictionary.Values)
            {
                if (item.TargetX == Target.x && item.TargetY == Target.y && item.MType == type)
                {
                    return item;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// With _isSame true this finds a march at the point sent by _userid; with false, one at the
    /// point sent by any other user.
    /// </summary>
    public marchinfo GetmarchInfoByTarget_id(Vctor2 Target, ulong _userid, bool _isSame)
    {
        if (marchingInfoDictionary != null)
        {
            foreach (marchinfo item in marchingInfoDictionary.Values)
            {
                if (_isSame)
                {
                    if (item.TargetX == Target.x && item.TargetY == Target.y && item.UserID == _userid)
                    {
                        return item;
                    }
                }
                else
                {
                    if (item.TargetX == Target.x && item.TargetY == Target.y && item.UserID != _userid)
                    {
                        return item;
                    }
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Like the single-type overload, but either of two types matches.
    /// </summary>
    public marchinfo GetmarchInfoByTargetPos(Vctor2 Target, march_Type type1, march_Type type2)
    {
        if (marchingInfoDictionary != null)
        {
            foreach (marchinfo item in marchingInfoDictionary.Values)
            {
                if (item.TargetX == Target.x && item.TargetY == Target.y && (item.MType == type1
                    || item.MType == type2))
                {
                    return item;
                }
            }
        }
        return null;
    }
    public void AddmarchInfoDictionary(marchinfo info)
    {
        if (info == null)
            return;

        if (marchingInfoDictionary == null)
        {
            marchingInfoDictionary = new Dictionary<uint, marchinfo>();
        }
        // A new id or a null slot stores the result of ConvertMarchSpeedInfo rather than info
        // itself.
        if (!marchingInfoDictionary.ContainsKey(info.marchID) || marchingInfoDictionary[info.marchID] == null)
        {
            marchingInfoDictionary[info.marchID] = UIUsefulTool.ConvertMarchSpeedInfo(info);
        }
        else if (marchingInfoDictionary.ContainsKey(info.marchID))
        {
            // For a known march the event is always refreshed; when the type is unchanged and not
            // station_go, nothing else is.
            marchingInfoDictionary[info.marchID].march_event = info.march_event;

            // A repeated station_go refreshes path, speeds, coordinates and times on the stored
            // object and sets the speed index back to 0.
            if (info.MType == march_Type.station_go && marchingInfoDictionary[info.marchID].MType == info.MType) //新的行军队列状态
            {
                marchingInfoDictionary[info.marchID].Positionlist = info.Positionlist;
                marchingInfoDictionary[info.marchID].Speedlist = info.Speedlist;
                // 这该要重新的时候要从新选择速度
                marchingInfoDictionary[info.marchID].cur_Speedlist_count = 0;
                marchingInfoDictionary[info.marchID].SourceX = info.SourceX;
                marchingInfoDictionary[info.marchID].SourceY = info.SourceY;
                marchingInfoDictionary[info.marchID].TargetX = info.TargetX;
                marchingInfoDictionary[info.marchID].TargetY = info.TargetY;
                //行军时间
                marchingInfoDictionary[info.marchID].left_time = info.left_time;
                marchingInfoDictionary[info.marchID].total_time = info.total_time;
            }
            else if (marchingInfoDictionary[info.marchID].MType != info.MType) // 存 ： 以前的行军队列；info：新状态
            {
                // On a type change the stored object takes the new route, coordinates, hero, relic
                // data, times and MType, with the speed index set back to 0.
                marchingInfoDictionary[info.marchID].Positionlist = info.Positionlist;
                marchingInfoDictionary[info.marchID].Speedlist = info.Speedlist;
                // 这该要重新的时候要从新选择速度
                marchingInfoDictionary[info.marchID].cur_Speedlist_count = 0;
                // 重新复值才行
                marchingInfoDictionary[info.marchID].MType = info.MType;
                marchingInfoDictionary[info.marchID].SourceX = info.SourceX;
                marchingInfoDictionary[info.marchID].SourceY = info.SourceY;
                marchingInfoDictionary[info.marchID].TargetX = info.TargetX;
                marchingInfoDictionary[info.marchID].TargetY = info.TargetY;
                marchingInfoDictionary[info.marchID].cap_hero = info.cap_hero;
                marchingInfoDictionary[info.marchID].Get_relic_type = info.Get_relic_type;
                marchingInfoDictionary[info.marchID].Get_relic_level = info.Get_relic_level;
                //行军时间
                marchingInfoDictionary[info.marchID].left_time = info.left_time;
                marchingInfoDictionary[info.marchID].total_time = info.total_time;

                // mass_back then replaces the stored object completely with a converted copy of
                // info.
                if (info.MType == march_Type.mass_back && marchingInfoDictionary.ContainsKey(info.marchID))
                {
                    info = UIUsefulTool.ConvertMarchSpeedInfo(info);
                    marchingInfoDictionary[info.marchID] = info;
                }

                // station_stay marks the route as not drawn and sets the speed index back to 0.
                if (info.MType == march_Type.station_stay && marchingInfoDictionary.ContainsKey(info.marchID))
                {
                    marchingInfoDictionary[info.marchID].IsDrawedRoadWay = false;
                    marchingInfoDictionary[info.marchID].cur_Speedlist_count = 0;
                }
            }
        }
    }

    /// <summary>
    /// 行军队列加速
    /// </summary>
    /// <param name="info">加速信息</param>
    public void Army_speed_up(marchinfo info)
    {
        if (marchingInfoDictionary.ContainsKey(info.marchID) && marchingInfoDictionary[info.marchID] != null)
        {
            // A new left_time of 1 or less is ignored.
            if (info.left_time <= 1)
            {
                return;
            }
            marchingInfoDictionary[info.marchID].Speedlist = info.Speedlist;
            UIUsefulTool.Convert_march_Speed_info(info.marchID);
            /***************
                每次加速记录下加速所减少时间的百分比
                加速文本表现为：加速 25%或者 50%
            ***************/
            float plus_percent = (float)info.left_time / (float)marchingInfoDictionary[info.marchID].left_time;
            // The ratio uses the stored left_time before it is overwritten below, so the order
            // matters. Example: stored 100 and new 50 give 0.5, shown as 0.50; new 40 gives 0.4,
            // shown as 0.25.
            if (plus_percent > 0.45f)
                plus_percent = 0.50f;
            else
                plus_percent = 0.25f;

            marchingInfoDictionary[info.marchID].total_time = info.total_time;
            marchingInfoDictionary[info.marchID].left_time = info.left_time;
            /***************
                加速完成将进度条调到相应的进度，
            ***************/
            KindomSceneMgr.Instance.marchSpeedUpEffect(DataMgr.CCastleGuid, info.marchID, plus_percent, info.left_time, info.total_time);
        }
        else
        {
            Log.E("行军队列{0}不存在", info.marchID);
        }
    }
    /// <summary>
    /// 行军队列时间改变
    /// </summary>
    /// <param name="info">时间改变信息</param>
    public void Army_Time_Change(marchinfo info)
    {
        if (marchingInfoDictionary.ContainsKey(info.marchID) && marchingInfoDictionary[info.marchID] != null)
        {
            // Same steps as Army_speed_up, except that no percentage is derived and 1.0 is passed
            // to the scene effect.
            if (info.left_time <= 1)
            {
                return;
            }
            marchingInfoDictionary[info.marchID].Speedlist = info.Speedlist;
            UIUsefulTool.Convert_march_Speed_info(info.marchID);
            marchingInfoDictionary[info.marchID].total_time = info.total_time;
            marchingInfoDictionary[info.marchID].left_time = info.left_time;
            KindomSceneMgr.Instance.marchSpeedUpEffect(DataMgr.CCastleGuid, info.marchID, 1.0f, info.left_time, info.total_time);
        }
        else
        {
            Log.E("行军队列{0}不存在", info.marchID);
        }
    }

    //判断是否是行军返回状态
    public bool Judge_March_Back(march_Type _type)
    {
        // Sixteen march types count as returning; any other, mass_back included, gives false,
        // which sends its bar to the normal queue in AddCityTimeQueue.
        if (_type == march_Type.station_back || _type == march_Type.hero_back || _type == march_Type.resource_back || _type == march_Type.trade_back )
        {
            return true;
        }

        if (_type == march_Type.attack_back 
           || _type == march_Type.tribeCastle_back 
           || _type == march_Type.transport_res_back
           || _type == march_Type.transport_army_back
           || _type == march_Type.league_donation_back)
        {
            return true;
        }

        if(_type == march_Type.spy_back || _type == march_Type.attack_league_back)
        {
            return true;
        }
        
        if (_type == march_Type.aid_army_back || _type == march_Type.excavate_relic_back 
            || _type == march_Type.zone_attack_back
            || _type == march_Type.zone_army_back
            || _type == march_Type.tribeAttackCastle_back)
        {
            return true;
        }

        return false;

    }

    //去行军队列目的地
    public void Goto_March_Tar(uint _id)
    {
        // Moves to the march target in its own kingdom; an unknown id is only logged.
        if (marchingInfoDictionary.ContainsKey(_id))
        {
            UnityEngineExtends.Click_Btn_GotoTar(marchingInfoDictionary[_id].Kingdom_id, marchingInfoDictionary[_id].TargetX, marchingInfoDictionary[_id].TargetY, true);
        }
        else
        {
            Log.E("目标行军队列不存在{0}", _id);
        }
    }
    public void Change_march_Type(uint id, march_Type type)
    {
        // An unknown id is ignored.
        if (marchingInfoDictionary.ContainsKey(id))
        {
            marchingInfoDictionary[id].MType = type;
        }
    }

    public void SetSelfRelatedMInfo(marchinfo minfo)
    {
        // Inserts or overwrites by march id, so repeated calls keep only the latest object.
        if (!SelfRelatedMarchInfo.ContainsKey(minfo.marchID))
        {
            SelfRelatedMarchInfo.Add(minfo.marchID, minfo);
        }
        else
        {
            SelfRelatedMarchInfo[minfo.marchID] = minfo;
        }
    }

    public void DeleteSelfRelatedMInfo(uint marchId)
    {
        // Removes the entry if present; an unknown id is ignored.
        if (SelfRelatedMarchInfo.ContainsKey(marchId))
        {
            SelfRelatedMarchInfo.Remove(marchId);
        }
    }

    #endregion

    #region 攻击相关
    // 得到关系类型
    public void Add_Alarm_Info(uint CasID, uint march_id, List<OtherMarchInfo> m_OtherMarchInfo)
    {
        // A march_id of 0 files the alarm under the castle id in Alarm_C_info_List; otherwise
        // under the march id in Alarm_info_List.
        uint tempState = get_relation_type(m_OtherMarchInfo);

        if (march_id == 0)
        {
            Add_Alarm_List(CasID, tempState, Alarm_C_info_List);
        }
        else
        {
            Add_Alarm_List(march_id, tempState, Alarm_info_List);
        }
    }

    // 得到关系类型
    public uint get_relation_type(List<OtherMarchInfo> m_OtherMarchInfo)
    {
        // The shared scratch list is cleared and refilled on each call; the first relation found
        // in the fixed order attack, prepare, mass, aid, spy wins. Example: relations spy and aid
        // give other_aid.
        _stateTypeGroup.Clear();
        if (m_OtherMarchInfo.Count > 0)
        {
            for (int i = 0; i < m_OtherMarchInfo.Count; i++)
            {
                _stateTypeGroup.Add(m_OtherMarchInfo[i].relation_type);
            }

            if (_stateTypeGroup.Contains((uint)this_march_type.other_attack))
                return (uint)this_march_type.other_attack;

            if (_stateTypeGroup.Contains((uint)this_march_type.other_prepare))
                return (uint)this_march_type.other_prepare;

            if (_stateTypeGroup.Contains((uint)this_march_type.other_mass))
                return (uint)this_march_type.other_mass;

            if (_stateTypeGroup.Contains((uint)this_march_type.other_aid))
                return (uint)this_march_type.other_aid;

            if (_stateTypeGroup.Contains((uint)this_march_type.other_spy))
                return (uint)this_march_type.other_spy;

            // 1000 marks a non-empty list whose relations match none of the five checked; an empty
            // list gives 0.
            return 1000;
        }
        else
        {
            return 0;
        }
    }

    private void Add_Alarm_List(uint _id, uint _state, List<Alarm_info> _list)
    {
        // State 0 removes the entry with that id; any other state updates it or adds a new one. An
        // empty list with state 0 falls through without adding anything.
        if (_list.Count == 0 && _state != 0)
        {
            Alarm_info mt = new Alarm_info(_id, _state);
            _list.Add(mt);
            return;
        }
        else
        {
            for (int i = 0; i < _list.Count; i++)
            {
                if (_id == _list[i].m_id)
                {
                    if (_state == 0)
                    {
                        _list.Remove(_list[i]);
                        return;
                    }
                    else
                    {
                        _list[i].m_state = _state;
                    }
                    return;
                }
            }
            if (_state != 0)
            {
                Alarm_info mt = new Alarm_info(_id, _state);
                _list.Add(mt);
            }
        }
    }
    #endregion

    #region 魔法相关
    public int Get_Need_Count_to_Update_By_Id(uint _id)
    {
        int _cur = 0;
        // The config key is id × 1000 plus the current skill level, 0 when the skill is unknown;
        // id 12 at level 3 reads 12003. int.Parse throws if the value is not a number.
        if (Dic_MagicSkill_Info.ContainsKey(_id))
        {
            _cur = Dic_MagicSkill_Info[_id];
        }

        return int.Parse(ConfigMgr.Instance.getValue((int)_id * 1000 + _cur, "item", "magic_exp"));
    }
    #endregion

    #region 联盟相关
    public bool Leagueid_Is_My(uint _id)
    {
        // True only when both ids are nonzero and equal; 0 on either side means no league.
        uint id = LeagueData.SelfLeagueID;

        if (_id == 0 || id == 0)
            return false;//自己或对方没有联盟

        if (_id == id)
        {
            return true;//与自己联盟
        }
        return false;
    }

    #endregion
    
    // 加成信息
    public Dictionary<uint, Buffinfo> Cur_City_Buffinfo = new Dictionary<uint, Buffinfo>();
    //己方行军队列数据 key == {march_id}
    public Dictionary<uint, marchinfo> SelfRelatedMarchInfo = new Dictionary<uint, marchinfo>();

    #region 空地建筑
    /// <summary>
    /// Keyed by map coordinates; no method in this class reads or writes it.
    /// </summary>
    public Dictionary<Vctor2, PointInfo> LandBuildingInfo = new Dictionary<Vctor2, PointInfo>();
    // 发送重新获得洞穴的行军队列，再次驻扎需要
    public Dictionary<uint, CollInfo> CollListInfo = new Dictionary<uint, CollInfo>();
    #endregion

    #region 行军队列 攻击相关
    /// <summary>
    /// Every tracked march keyed by march id, filled by AddmarchInfoDictionary and read by the
    /// lookups, speed-up and time-change methods.
    /// </summary>
    public Dictionary<uint, marchinfo> marchingInfoDictionary = new Dictionary<uint, marchinfo>();
    // 警告判断
    public List<Alarm_info> Alarm_info_List = new List<Alarm_info>();
    /// <summary>
    /// Holds castle alarms, while Alarm_info_List holds alarms per march; Add_Alarm_Info picks
    /// between them.
    /// </summary>
    public List<Alarm_info> Alarm_C_info_List = new List<Alarm_info>();
    #endregion

    // 联盟空地建筑 领取状态
    public Dictionary<Vctor2, bool> Get_LandBuildingInfo = new Dictionary<Vctor2, bool>();

    #region 魔法相关
    //魔法信息
    public Dictionary<uint, Magicinfo> Dic_City_MagicInfo = new Dictionary<uint, Magicinfo>();

    //魔法技能信息
    public Dictionary<uint, int> Dic_MagicSkill_Info = new Dictionary<uint, int>();

    //卡片信息
    public Dictionary<uint, Buffinfo> Cur_PlayerCastle_Buffinfo = new Dictionary<uint, Buffinfo>();
    #endregion

    public Dictionary<uint, Mass_info> m_mass_info = new Dictionary<uint, Mass_info>();

    /// <summary>
    /// Scratch list for get_relation_type, cleared on each call.
    /// </summary>
    private List<uint> _stateTypeGroup = new List<uint>();

    /// <summary>
    /// 10 until the config response overwrites it with relicData RichCount.
    /// </summary>
    public int Relic_Rich_Count = 10;

    #region String_KV
    /// <summary>
    /// Server config values by section, then by key; s2c_get_config_response clears it and refills
    /// the changeRace section.
    /// </summary>
    public Dictionary<string, Dictionary<string, string>> configbyServer = new Dictionary<string, Dictionary<string, string>>();
    #endregion

    #region 行军界面相关
    public march_Type TmpMarchType { get; set; }
    public int TmpPosX { get; set; }
    public int TmpPosY { get; set; }
    #endregion

    #region 聊天数据
    /** 屏蔽字信息          */
    public string BadWord { get; set; }
    #endregion

    /// <summary>
    /// 临时行军队列 玩家
    /// </summary>
    private readonly List<Army_Info> _tmpAList = new List<Army_Info>();
    /// <summary>
    /// 临时行军队列 资源
    /// </summary>
    private readonly List<Collect_Res> _tmpRList = new List<Collect_Res>();

    /// <summary>
    /// Return the same readonly lists each time; callers can change their contents but cannot
    /// replace them.
    /// </summary>
    public List<Army_Info> TmpAlist { get { return _tmpAList; } }
    public List<Collect_Res> TmpRlist { get { return _tmpRList; } }

    internal readonly List<ulong> barList = new List<ulong>();

    #region 卡片

    /// <summary>
    /// 判断指定的卡片是否已经解锁
    /// </summary>
    public bool Judge_Card_Unlocked(uint _castleId, uint _cardId)
    {
        // True only when the castle has magic info and its unlocked-card dictionary contains the
        // card.
        if (Instance.Dic_City_MagicInfo.ContainsKey(_castleId) == true)
        {
            if (Instance.Dic_City_MagicInfo[_castleId].Dic_UnLock_cards.ContainsKey(_cardId) == true)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 判断指定的卡片是否已经启用
    /// </summary>
    public bool Judge_Card_State(uint _castleId, uint _cardId, int _State = 3)
    {
        // Checks unlock first, so the dictionary reads below cannot miss; _State defaults to 3.
        if (Judge_Card_Unlocked(_castleId, _cardId))
        {
            if (Instance.Dic_City_MagicInfo[_castleId].Dic_UnLock_cards[_cardId].card_State == _State)
            {
                return true;
            }
            return false;
        }
        return false;
    }

    #endregion

    #region 空白页

    public string spacePageShowInfo_key = string.Empty;
    public string EmptyShowInfo = string.Empty;

    /// <summary>
    /// Does nothing unless infoCount is 0. Otherwise the key, translated text, label flag and Y
    /// offset are stored in fields before UI_Empty is opened, so they are in place when the page
    /// opens.
    /// </summary>
    public void whetherOpenSpacePage(int infoCount, string showInfoKey,bool isBlack,float y_value)
    {
        if (infoCount == 0)
        {
            spacePageShowInfo_key = showInfoKey;
            string showMessage = I18N.T(spacePageShowInfo_key);
            EmptyShowInfo = showMessage;
            isBlackLable = isBlack;
            Y_Value = y_value;
            UIMgr.Instance.Open(EUIPage.UI_Empty, null);
        }
    }

    public void CloseSpacePage()
    {
        UIMgr.Instance.Close(EUIPage.UI_Empty);
    }

    #endregion

    /// <summary>
    /// One digit per RoleConfigType; GetConfig reads the character at the enum's value.
    /// </summary>
    internal string RoleConfigStr = string.Empty;

    public bool GetConfig(RoleConfigType type)
    {
        int index = (int)type;
        // '1' means true. Example: "0110" gives true at index 1 or 2, false at 0 or 3, and false
        // at 4 or beyond; a non-digit character makes int.Parse throw.
        if (RoleConfigStr.Length > index)
            return int.Parse(RoleConfigStr[index].ToString()) == 1;
        else
            return false;
    }

    public bool GetPushConfig(PushMessageType id) 
    {
        var _id = ((int)id).ToString();
        // True only when the entry exists and parses to 0; a missing id gives false.
        if( PushConfigStr.Contains(_id))
             return int.Parse(PushConfigStr[_id].ToString()) == 0;
        return false;
    }      

    #region 向客户端返回config配置文本 [proto.new_message.c2s_get_config_request]

    /// <summary>
    /// Sends the config request with s2c_get_config_response registered as the reply handler;
    /// InitNetDataInfo calls this first.
    /// </summary>
    public void Send_c2s_get_config_request()
    {
        byte[] msg = null;
        var bodyMsg = new proto.new_message.c2s_get_config_request
        {
            type = "{}"
        };
        msg = Serialize.GetProtocolBuffer(bodyMsg);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_get_config_request, msg, s2c_get_config_response);
    }

    public void s2c_get_config_response(byte[] msg)
    {
        // Cleared first, because Dictionary.Add below would throw on a duplicate changeRace key
        // when a second response arrives.
        configbyServer.Clear();
        var bodyMsg = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_get_config_response>(msg);
        var json = bodyMsg.config;
        var jd = JsonMapper.ToObject(json);
        var evData = new Dictionary<string, string>();
        // Keys read without a Contains check are read unconditionally; only LeagueRebuildCD,
        // leftEquipLevel, rightEquipLevel, HERO_STRUCT and ShopCD are guarded.
        evData.Add(need_time, jd[Struct_Name_changerace][need_time].ToString());
        evData.Add(need_gold, jd[Struct_Name_changerace][need_gold].ToString());
        configbyServer.Add(Struct_Name_changerace, evData);

        var evData2 = new Dictionary<string, string>();
        evData2.Add(AdvanceFinishTimeKey, jd[Struct_Name_other_struct][AdvanceFinishTimeKey].ToString());
        var eTime = jd[Struct_Name_other_struct][AdvanceFinishTimeKey].ToString();

        InitHeroSpeed = int.Parse(jd["InitHeroSpeed"].ToString());
        VipJsonData = jd["vip_point"];

        //成立王城需要的金币数
        Instance.AlliaCasDataMgr.Creat_Castle_Cost = 
            long.Parse(jd[Struct_Name_union_struct]["Union_Castle_Money_Need"].ToString());
        //捐赠消耗金币
        Instance.AlliaCasDataMgr.Donate_Gold_Ctri = float.Parse(jd["league_donation"]["GoldContribute"].ToString());
        Instance.AlliaCasDataMgr.Donate_Gold_Mony = float.Parse(jd["league_donation"]["GoldUMoney"].ToString());
        //捐赠消耗银币向联盟贡献
        Instance.AlliaCasDataMgr.Donate_Silver_Ctri = float.Parse(jd["league_donation"]["SilverContribute"].ToString());
        //捐赠消耗香料
        Instance.AlliaCasDataMgr.Donate_Spice_UBoom = float.Parse(jd["league_donation"]["SpiceUBoom"].ToString());
        Instance.AlliaCasDataMgr.Donate_Spice_Ctri = float.Parse(jd["league_donation"]["SpiceContribute"].ToString());
        //捐赠消耗奴隶，奴隶对联盟的贡献值        
        Instance.AlliaCasDataMgr.Donate_Indenture_Ctri = float.Parse(jd["league_donation"]["IndentureContribute"].ToString());
        //捐赠消耗文献,文献对联盟的贡献        
        Instance.AlliaCasDataMgr.Donate_Manuscript_Ctri = float.Parse(jd["league_donation"]["ManuscriptContribute"].ToString());

        //联盟科技属性加成
        Instance.AlliaCasDataMgr.SysLeagueTechAdd = int.Parse(jd["SysLeagueTechAdd"].ToString()) / 100f;
        // SysLeagueTechAdd on the line above is divided by 100, so 250 becomes 2.5; the refresh
        // gold value is kept as is.
        Instance.AlliaCasDataMgr.RefreshUnionSysTechGold = int.Parse(jd["RefreshUnionSysTechGold"].ToString());
        //刷新价格显示时间 
        Instance.AlliaCasDataMgr.Price_Refresh_Time = int.Parse(jd["RefreshPriceTime"].ToString());

        spySpeed = float.Parse(jd["SpySpeed"].ToString());

        // Missing LeagueRebuildCD leaves the old value silently, while the two equipment limits
        // below log a warning when absent.
        if (jd.Contains("LeagueRebuildCD"))
        {
            Instance.AlliaCasDataMgr.Caslte_Can_ReBuild_Time = int.Parse(jd["LeagueRebuildCD"].ToString());
        }

        if (jd.Contains("leftEquipLevel"))
        {
            EquipLeftLimit = int.Parse(jd["leftEquipLevel"].ToString());
        }
        else
        {
            Log.W("s2c_get_config_response 不存在 leftEquipLevel");
        }

        if (jd.Contains("rightEquipLevel"))
        {
            EquipRightLimit = int.Parse(jd["rightEquipLevel"].ToString());
        }
        else
        {
            Log.W("s2c_get_config_response 不存在 rightEquipLevel");
        }


        //聊天相关的配置
        ChatSytemData.Instance.chatLimit.chat_level = int.Parse(jd["chat"]["chat_level"].ToString());
        ChatSytemData.Instance.chatLimit.chat_check_time = int.Parse(jd["chat"]["chat_check_time"].ToString());
        ChatSytemData.Instance.chatLimit.chat_check_limit = int.Parse(jd["chat"]["chat_check_limit"].ToString());

        // 获得和享用祭拜需要的主城等级
        RelicsDataMgr.Instance.UnlockData[1] = int.Parse(jd["relicData"]["FirstRelicWorship"].ToString());
        RelicsDataMgr.Instance.UnlockData[2] = int.Parse(jd["relicData"]["SecondRelicWorship"].ToString());
        RelicsDataMgr.Instance.UnlockData[3] = int.Parse(jd["relicData"]["ThreeRelicWorship"].ToString());

        //改造时间
        SystemDataMgr.Instance.ReformSystemTime = int.Parse(jd["systemData"]["ReformSystemTime"].ToString());
        // Forest bounds and snow value are stored on March_Time_Compute before its Init runs at
        // the end.
        March_Time_Compute.LBX = int.Parse(jd["black_forest"]["LeftBottomX"].ToString());
        March_Time_Compute.LBY = int.Parse(jd["black_forest"]["LeftBottomY"].ToString());
        March_Time_Compute.RUX = int.Parse(jd["black_forest"]["RightUpX"].ToString());
        March_Time_Compute.RUY = int.Parse(jd["black_forest"]["RightUpY"].ToString());
        March_Time_Compute.SnowValue = float.Parse(jd["black_forest"]["SnowValue"].ToString());

        NetMgr.Instance.UINetAlliaceMsg.HelpRewards.MaxContribute = int.Parse(jd["help_reward"]["Max_Contribute"].ToString());

        //遗迹丰饶 一次请求次数
        Relic_Rich_Count = int.Parse(jd["relicData"]["RichCount"].ToString());


        SevenDayData.Instance.FinishDays = int.Parse(jd["SevenDays"]["FinishDays"].ToString());
        SevenDayData.Instance.GetDays = int.Parse(jd["SevenDays"]["GetDays"].ToString());


        SevenDayData.Instance.OpenActivity = int.Parse(jd["SevenDays"]["StartLevel"].ToString());

        //体验功能签到开放等级
        NetMgr.Instance.UIMsgActivity.SignLevelNeed = int.Parse(jd["SignLevelNeed"].ToString());
        //体验功能充值开放等级
        NetMgr.Instance.UIMsgActivity.FirstChargeLevelNeed = int.Parse(jd["FirstPayLevelNeed"].ToString());
        KindomSceneMgr.Instance.m_Mass_Need_Target = int.Parse(jd["LeagueCastleMoveDis"].ToString());

        //战斗力提示
        Instance.TaskMgr.Low_Level = int.Parse(jd["NewbieInfo"]["NewbieLevel"].ToString());
        Instance.TaskMgr.Low_second = int.Parse(jd["NewbieInfo"]["NewbieInterval"].ToString());
        Instance.TaskMgr.High_Level = int.Parse(jd["NewbieInfo"]["OlderLevel"].ToString());
        Instance.TaskMgr.High_second = int.Parse(jd["NewbieInfo"]["OlderInterval"].ToString());

        //限制捐献奇迹bug
        AreaNodeData.Instance.ZoneMinContribution = long.Parse(jd["ZoneData"]["ZoneMinContribution"].ToString());

        //世界地图缩放配置
        CameraWorldMap.Instance.m_Maxidealxaw = int.Parse(jd["WorldMapInfo"]["WorldmapCameraXaw"].ToString()) / 1000.0f;
        // Both camera values are divided by 1000, so 1500 becomes 1.5.
        CameraWorldMap.Instance.m_Maxidealyaw = int.Parse(jd["WorldMapInfo"]["WorldmapCameraYaw"].ToString()) / 1000.0f;  

        //日常活动多张图默认新年切换缓动时间
        UIActiviteCenter.cachingDelayTime = int.Parse(jd["client_const"]["ActivePictureInterVal"].ToString());

        if (jd.Contains(Struct_Name_hero_struct))
        {
            UIPrisonMsg.TotalTime = long.Parse(jd[Struct_Name_hero_struct]["Hero_Confinement_Time"].ToString());
        }

        //联盟商店团购时间
        if (jd.Contains("ShopCD"))
        {
            AllianceShopMgr.Instance.GroupPurchaseMaxTime = int.Parse(jd["ShopCD"].ToString());
        }

        // Runs last, after every March_Time_Compute value above is set.
        March_Time_Compute.Init();
    }
    #endregion

    #region 免CD时间

    public void c2s_AdvanceFinish_request(internal_operate_type m_type)
    {
        Log.W("测试免CD无响应的问题==========请求免CD");
        byte[] msg = null;
        var bodyMsg = new c2s_AdvanceFinish_request { operate_type = (int)m_type };
        msg = Serialize.GetProtocolBuffer(bodyMsg);
        // Sends the operate type as an int and registers s2c_AdvanceFinish_response for the reply.
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_AdvanceFinish_request, msg, s2c_AdvanceFinish_response);
    }

    private void s2c_AdvanceFinish_response(byte[] msg)
    {
        // Only logs success or the error code; no state changes on either path.
        var bodyMsg = Serialize.Gamelogic_Deserialize<s2c_AdvanceFinish_response>(msg);
        if (bodyMsg.error_code == 0)
        {
            Log.W("测试免CD无响应的问题==========请求免CD 返回 成功");
        }
        else
        {
            Log.W("测试免CD无响应的问题==========请求免CD 返回 失败" + bodyMsg.error_code);

        }
    }

    #endregion
}
