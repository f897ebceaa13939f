/*
 * Holds the player's account-level data: identity, VIP, gold, league ties, alliance contribution
 * counters, guide progress and logging settings. The constructor sets defaults and creates
 * HeroPoint, which TimeMgr advances each second. Gold raises a PlayerInfo event only when its
 * value actually changes. UpdateInfo copies a subset of fields from another instance and also
 * pushes the level to SevenDayData and the upload flag to the game preferences.
 */
using System;
using System.Collections.Generic;

public class UserGameData
{
    public UserGameData()
    {
        // Properties not set here, such as ContinueLoginTime, MaxPower, PayStr and the alliance
        // donation counters, keep their defaults of 0 or null.
        UserID = 0;
        HeadID = 0;
        HeadIcoEndTime = 0;
        KingID = 0;
        KingName = string.Empty;
        KingTitle = 0;
        Level = 0;
        UserName = string.Empty;
        VIPLv = 0;
        VIPPoint = 0;
        VIPTime = 0;
        // _gold is already 0, so this assignment dispatches no PlayerInfo event.
        Gold = 0;
        Power = 0;
        LeagueID = 0;
        IsLeader = false;
        LeagueRank = 0;
        // HeroPoint is needed because TimeMgr calls HeroPoint.ResCalcuate on every tick.
        HeroPoint = new ResourceData();
        KillNum = 0;
        Sign = string.Empty;
        InternalID = 0;
        MilitaryID = 0;
        LeagueTag = string.Empty;
        MagicDust = 0;
        LessonStep = 0;
        Alliance_Conri_TWeek = 0;
        Alliance_Conri = 0;
        Alliance_Explotit = 0;
        GuideList = new List<uint>();
        Privilege = 0;
        PrivilegeExp = 0;
        LogURL = string.Empty;
        LogUpload = 0;
    }

    /// <summary>
    /// 玩家ID
    /// </summary>
    public UInt64 UserID { get; set; }
    /// <summary>
    /// 玩家名字
    /// </summary>
    public string UserName { get; set; }
    /// <summary>
    /// 君主ID
    /// </summary>
    public uint KingID { get; set; }
    /// <summary>
    /// 君主名字
    /// </summary>
    public string KingName { get; set; }
    /// <summary>
    /// 君主头衔
    /// </summary>
    public UInt32 KingTitle { get; set; }
    /// <summary>
    /// 君主头像
    /// </summary>
    public int HeadID { get; set; }
    /// <summary>
    /// 复制皇冠到期时间 <=0 则未参与复制

    /// </summary>
    public int HeadIcoEndTime { get; set; }
    /// <summary>
    /// 君主等级
    /// </summary>
    public int Level { get; set; }
    /// <summary>
    /// 君主VIP等级
    /// </summary>
    public int VIPLv { get; set; }
    /// <summary>
    /// 君主VIP点数
    /// </summary>
    public long VIPPoint { get; set; }
    /// <summary>
    /// VIP计时
    /// </summary>
    public long VIPTime { get; set; }
    /// <summary>
    /// 连续登陆天数
    /// </summary>
    public long ContinueLoginTime { get; set; }
    /// <summary>
    /// 君主金币
    /// </summary>
    private long _gold;
    /// <summary>
    /// Setting the same value again is a no-op, so listeners hear only real changes. Both the
    /// constructor and UpdateInfo assign through this setter.
    /// </summary>
    public long Gold
    {
        get
        {
            return _gold;
        }
        set
        {
            if (_gold != value)
            {
                _gold = value;
                EventMgr.Instance.DispatchEvent(new CoreEvent<UserGameDataAtt>((int)ECoreEventType.PlayerInfo, UserGameDataAtt.Gold));
            }
        }
    }
    /// <summary>
    /// 君主能力值
    /// </summary>
    public long Power { get; set; }
    /// <summary>
    /// 最大能力值上限
    /// </summary>
    public long MaxPower { get; set; }
    /// <summary>
    /// 同盟ID
    /// </summary>
    public uint LeagueID { get; set; }
    /// <summary>
    /// 是否是盟主
    /// </summary>
    public bool IsLeader { get; set; }
    /// <summary>
    /// 联盟职级
    /// </summary>
    public int LeagueRank { get; set; }
    /// <summary>
    /// 装配点数 
    /// </summary>
    public ResourceData HeroPoint { get; set; }
    /// <summary>
    /// 斩敌数
    /// </summary>
    public int KillNum { get; set; }
    /// <summary>
    /// 个性签名
    /// </summary>
    public string Sign { get; set; }
    /// <summary>
    /// 内政勋章
    /// </summary>
    public int InternalID { get; set; }
    /// <summary>
    /// 军事勋章
    /// </summary>
    public int MilitaryID { get; set; }
    /// <summary>
    /// 联盟标签
    /// </summary>
    public string LeagueTag { get; set; }
    /// <summary>
    /// 魔法聚集灰
    /// </summary>
    public int MagicDust { get; set; }
    /// <summary>
    /// 充值优惠
    /// </summary>
    public string PayStr { get; set; }
    public int LessonStep { get; set; }

    /// <summary>
    /// 盟贡
    /// </summary>
    int adc;
    public int Alliance_Conri_Day
    {
        get { return adc; }

        set { adc = value; }
    }
    public int Alliance_Conri_TWeek { get; set; }
    public int Alliance_Conri_TWeek_Max { get; set; }
    public int Alliance_Conri { get; set; }
    public int Alliance_Explotit { get; set; }
    /// <summary>
    /// 玩家是否加入过同盟
    /// </summary>
    public bool HadJoinAlliance { get; set; }
    /// <summary>
    /// 引导列表
    /// </summary>
    public List<uint> GuideList { get; set; }

    int mAlliance_Help_Donate;
    public int Alliance_Help_Donate
    {
        get { return mAlliance_Help_Donate; }
        set { mAlliance_Help_Donate = value; }
    }

    int mAlliance_Task_Donate;
    public int Alliance_Task_Donate
    {
        get { return mAlliance_Task_Donate; }
        set { mAlliance_Task_Donate = value; }
    }

    int mAlliance_Prop_Donate;
    public int Alliance_Prop_Donate
    {
        get { return mAlliance_Prop_Donate; }
        set { mAlliance_Prop_Donate = value; }
    }

    int mAlliance_Gold_Donate;
    public int Alliance_Gold_Donate
    {
        get { return mAlliance_Gold_Donate; }
        set { mAlliance_Gold_Donate = value; }
    }

    int mAlliance_Res_Donate;
    public int Alliance_Res_Donate
    {
        get { return mAlliance_Res_Donate; }
        set { mAlliance_Res_Donate = value; }
    }


    int mAlliance_HELP_NUM;
    /// <summary>
    /// 联盟帮助次数（非限时功勋相关）
    /// </summary>
    public int Alliance_HELP_NUM
    {
        get { return mAlliance_HELP_NUM; }
        set { mAlliance_HELP_NUM = value; }
    }

    int mAlliance_TIME_HELP_NUM;
    /// <summary>
    /// 限时功勋联盟帮助次数（只是统计联盟成员领取限时功勋次数）
    /// </summary>
    public int Alliance_TIME_HELP_NUM
    {
        get { return mAlliance_TIME_HELP_NUM; }
        set { mAlliance_TIME_HELP_NUM = value; }
    }

    int mAlliance_CARD_HELP_NUM;
    /// <summary>
    /// 联盟卡捐赠次数
    /// </summary>
    public int Alliance_CARD_HELP_NUM
    {
        get { return mAlliance_CARD_HELP_NUM; }
        set { mAlliance_CARD_HELP_NUM = value; }
    }

    int mAlliance_LEAGUE_GIFT;
    /// <summary>
    /// 联盟战力之王
    /// </summary>
    public int Alliance_LEAGUE_GIFT
    {
        get { return mAlliance_LEAGUE_GIFT; }
        set { mAlliance_LEAGUE_GIFT = value; }
    }

    public int Privilege { get; set; }
    public long PrivilegeExp { get; set; }
    public int ZoneBuyTimes { get; set; }
    public int LoginDay { get; set; }

    /// <summary>
    /// 上传日志的URL
    /// </summary>
    public string LogURL { get; set; }

    /// <summary>
    /// 是否允许上传日志
    /// </summary>
    public int LogUpload { get; set; }

    public int Left_Find { get; set; }

    /// <summary>
    /// Copies identity, VIP, gold, power, league, medal and dust fields. It leaves out HeroPoint,
    /// LessonStep, the alliance counters, GuideList, Privilege and HadJoinAlliance. The log line
    /// shows the VIP points that were just copied.
    /// </summary>
    public void UpdateInfo(UserGameData userinfo)
    {
        UserID = userinfo.UserID;

        UserName = userinfo.UserName;
        KingID = userinfo.KingID;
        KingName = userinfo.KingName;
        KingTitle = userinfo.KingTitle;
        HeadID = userinfo.HeadID;
        HeadIcoEndTime = userinfo.HeadIcoEndTime;
        Level = userinfo.Level;
        VIPLv = userinfo.VIPLv;
        VIPPoint = userinfo.VIPPoint;
        Log.D("UpdateInfo VipPoint:{0}", VIPPoint);
        VIPTime = userinfo.VIPTime;
        // Going through the property means a changed gold value dispatches a PlayerInfo event
        // during the copy.
        Gold = userinfo.Gold;
        Power = userinfo.Power;
        LeagueID = userinfo.LeagueID;
        IsLeader = userinfo.IsLeader;
        LeagueRank = userinfo.LeagueRank;
        KillNum = userinfo.KillNum;
        Sign = userinfo.Sign;
        InternalID = userinfo.InternalID;
        MilitaryID = userinfo.MilitaryID;
        LeagueTag = userinfo.LeagueTag;
        MagicDust = userinfo.MagicDust;

        // This must follow the Level assignment so SevenDayData receives the new level.
        SevenDayData.Instance.UpdataActivityState(Level);

        LogURL = userinfo.LogURL;
        Left_Find = userinfo.Left_Find;
		
		// LogUpload is written into the preferences' debugMenu rather than this object's own
		// LogUpload property, which keeps its earlier value.
		GameMgr.Instance.m_prefsCfg.debugMenu = userinfo.LogUpload;
    }
}
