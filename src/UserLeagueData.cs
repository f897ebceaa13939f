/*
 * Holds the client's copy of the player's alliance and applies server attribute updates to it.
 * UserLeague is a flat record of alliance properties: UpdateUserLeague copies one record into
 * another, and Count_League_People grows the population from a per-second rate and a start time
 * that Update_Info sets. UserLeagueData owns the player's own league, a second scratch league, the
 * search or recommendation list and two member lists, each created on first access so its getter
 * never returns null. Update_Info walks a batch of attribute changes, writes those for the
 * player's own league into UserLeagueInfo or the alliance castle manager, and raises UI events
 * once the batch is done. UserLeagueMember and UserTroopInfo are plain value records.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using proto.new_message;

/// <summary>
/// Mutable record of one alliance's state, filled from server data and read by the alliance UI;
/// most members are auto-properties with no checks, so any value the server sends is stored as is.
/// </summary>
public class UserLeague
{
    /// <summary>
    /// Sets string fields to empty rather than null, so UI code can read them before the first
    /// server update. Properties not listed here, such as MaxMemeber, the power and castle fields
    /// and the timestamps, keep the language default of 0.
    /// </summary>
    public UserLeague()
    {
        LeagueID = 0;
        LeagueServerID = 0;
        LeagueName = string.Empty;
        LeagueTag = string.Empty;
        LeagueTitle = string.Empty;
        LeagueLevel = 0;
        LeagueManifesto = string.Empty;
        LeagueCreatTime = 0;
        IsAutoAccept = false;
        LeaguePower = 0;
        LeagueMebCount = 0;
        LeagueLanguage = 0;
        LeagueFlag = null;
        // Fixed at five slots; UpdateUserLeague copies into this array element by element and
        // never replaces it, so a source array longer than five entries makes that copy throw.
        LeagueRackName = new string[5];
        LeagueColor = 0;
        LeaderUserID = 0;
        LeaderName = string.Empty;
        LeaderIconID = 0;
        LeaderPower = 0;
        GiftLevel = 0;
        GiftExp = 0;
        LeagueGold = 0;
        LeagueGoldLoss = 0;
        // Created up front so Update_Info can call LoseInfo.UpLoseInfo without a null check.
        LoseInfo = new LeagueSLoseInfo();
    }
    /// <summary>
    /// 联盟全局ID
    /// </summary>
    public uint LeagueID
    {
        get;
        set;
    }
    /// <summary>
    /// 联盟服务器序列ID
    /// </summary>
    public uint LeagueServerID 
    {
        get;
        set;
    }
    /// <summary>
    /// 联盟名字
    /// </summary>
    public string LeagueName 
    {
        get;
        set;
    }
    /// <summary>
    /// 联盟简称
    /// </summary>
    public string LeagueTag
    {
        get;
        set;
    }
    /// <summary>
    /// 联盟别称
    /// </summary>
    public string LeagueTitle
    {
        get;
        set;
    }
    /// <summary>
    /// 联盟等级
    /// </summary>
    public int LeagueLevel 
    {
        get;
        set;
    }
    /// <summary>
    /// 联盟成员上限
    /// </summary>
    public int MaxMemeber
    {
        get;
        set;
    }
    /// <summary>
    /// 联盟公告
    /// </summary>
    public string LeagueManifesto
    {
        get;
        set;
    }
    /// <summary>
    /// 联盟创建时间
    /// </summary>
    public long LeagueCreatTime
    {
        get;
        set;
    }
    /// <summary>
    /// 自动接受入盟申请
    /// </summary>
    public bool IsAutoAccept
    {
        get;
        set;
    }
    /// <summary>
    /// 联盟战力
    /// </summary>
    public long LeaguePower
    {
        get;
        set;
    }

    /// <summary>
    /// 联盟城堡战力
    /// </summary>
    public long League_City_Power
    {
        get;
        set;
    }
    public long League_Army_Power
    {
        get;
        set;
    }
    public long League_Army_Count
    {
        get;
        set;
    }
    /// <summary>
    /// 盟成员数量
    /// </summary>
    public int LeagueMebCount
    {
        get;
        set;
    }
    /// <summary>
    /// 联盟語種
    /// </summary>
    public int LeagueLanguage
    {
        get;
        set;
    }
    /// <summary>
    /// 联盟旗帜
    /// </summary>
    public LeagueFlagInfo LeagueFlag
    {
        get;
        set;
    }
    /// <summary>
    /// 職位命名
    /// </summary>
    public string[] LeagueRackName
    {
        get;
        set;
    }
    /// <summary>
    /// 联盟颜色
    /// </summary>
    public int LeagueColor
    {
        get;
        set;
    }
    /// <summary>
    /// 魁首的ID
    /// </summary>
    public ulong LeaderUserID
    {
        get;
        set;
    }
    /// <summary>
    /// 魁首的名字
    /// </summary>
    public string LeaderName
    {
        get;
        set;
    }
    /// <summary>
    /// 魁首的头像ID
    /// </summary>
    public int LeaderIconID
    {
        get;
        set;
    }
    /// <summary>
    /// 魁首的战斗力
    /// </summary>
    public int LeaderPower
    {
        get;
        set;
    }

    public uint Castle_KindID
    {
        get;
        set;
    }

    public int Castle_PosX
    {
        get;
        set;
    }

    public int Castle_PosY
    {
        get;
        set;
    }

    public int GiftLevel
    {
        get;
        set;
    }

    /// <summary>
    /// True when the config row for the current GiftLevel in "union_gift_level" has both its target
    /// and its required gift points set to the string "0"; that row is treated as the top level.
    /// </summary>
    public bool IsGiftLevelMax
    {
        get
        {
            string value = ConfigMgr.Instance.getValue(GiftLevel, "gift_point_target", "union_gift_level");
            string value1 = ConfigMgr.Instance.getValue(GiftLevel, "need_gift_point", "union_gift_level");      
            // Both values are compared as strings, so any other text the config returns for this
            // level, including an empty string, counts as not maxed.
            return value == "0" && value1 == "0";
        }
    }

    public long GiftExp
    {
        get;
        set;
    }

    public long LeagueGold
    {
        get;
        set;
    }

    public long LeagueGoldLoss
    {
        get;
        set;
    }

    public long leagueContract
    {
        get;
        set;
    }

    public long leagueDraft
    {
        get;
        set;
    }

    public int LeagueMaxLevel
    {
        get;
        set;
    }

    public int LeagueCastle_State
    {
        get;
        set;
    }

    public int Castle_Exile_Time
    {
        get;
        set;
    }

    public int LeagueWar_Count
    {
        get;
        set;
    }

    public int Last_COMMENT_Time
    {
        get;
        set;
    }

    public int Last_REFESH_PRICE_Time
    {
        get;
        set;
    }

    public int Last_GROUP_BUY_Time
    {
        get;
        set;
    }

    public int declare_war
    {
        get;
        set;
    }

    public long leaguePeople
    {
        get;
        set;
    }

    public long Max_leaguePeople
    {
        get;
        set;
    }

    public float People_Recove_H_TO_S
    {
        get;
        set;
    }

    public float gameRunTime
    {
        get;
        set;
    }

    public LeagueSLoseInfo LoseInfo
    {
        get;
        set;
    }

    public int ZoneBuyTimes
    {
        get;
        set;
    }

    /// <summary>
    /// Copies every listed property from league into this instance, so the same UserLeague object
    /// stays in place for anyone holding a reference to it. LoseInfo and ZoneBuyTimes are not in
    /// the list and keep their current values.
    /// </summary>
    public void UpdateUserLeague(UserLeague league)
    {
        LeagueID = league.LeagueID;
        LeagueServerID = league.LeagueServerID;
        LeagueName = league.LeagueName;
        LeagueFlag = league.LeagueFlag;
        LeagueTag = league.LeagueTag;
        LeagueTitle = league.LeagueTitle;
        LeagueLevel = league.LeagueLevel;
        MaxMemeber = league.MaxMemeber;
        LeagueManifesto = league.LeagueManifesto;
        LeagueCreatTime = league.LeagueCreatTime;
        IsAutoAccept = league.IsAutoAccept;
        LeaguePower = league.LeaguePower;
        League_City_Power = league.League_City_Power;
        League_Army_Power = league.League_Army_Power;
        League_Army_Count = league.League_Army_Count;
        LeagueMebCount = league.LeagueMebCount;
        LeagueLanguage = league.LeagueLanguage;
        LeagueColor = league.LeagueColor;
        LeaderUserID = league.LeaderUserID;
        LeaderName = league.LeaderName;
        LeaderIconID = league.LeaderIconID;
        LeaderPower = league.LeaderPower;
        GiftLevel = league.GiftLevel;
        GiftExp = league.GiftExp;
        LeagueGold = league.LeagueGold;
        LeagueGoldLoss = league.LeagueGoldLoss;
        declare_war = league.declare_war;
        LeagueMaxLevel = league.LeagueMaxLevel;
        leagueContract = league.leagueContract;
        leagueDraft = league.leagueDraft;
        LeagueCastle_State = league.LeagueCastle_State;
        Castle_Exile_Time = league.Castle_Exile_Time;
        LeagueWar_Count = league.LeagueWar_Count;
        Castle_KindID = league.Castle_KindID;
        Castle_PosX = league.Castle_PosX;
        Castle_PosY = league.Castle_PosY;
        Max_leaguePeople = league.Max_leaguePeople;
        leaguePeople = league.leaguePeople;
        People_Recove_H_TO_S = league.People_Recove_H_TO_S;
        gameRunTime = league.gameRunTime;
        Last_COMMENT_Time = league.Last_COMMENT_Time;
        Last_REFESH_PRICE_Time = league.Last_REFESH_PRICE_Time;
        Last_GROUP_BUY_Time = league.Last_GROUP_BUY_Time;
        // Iterates over the source array's length and writes into this object's own array. The
        // source must therefore be non-null and no longer than the target, which the constructor
        // sizes at five.
        for (int i = 0; i < league.LeagueRackName.Length; ++i)
        {
            LeagueRackName[i] = league.LeagueRackName[i];
        }
    }
    public void Count_League_People()
    {
        // Adds the population grown since the last call, at a per-second rate. For example, with
        // gameRunTime 100, Time.time 160 and a rate of 0.5, 30 people are added. The cast to long
        // drops the fraction, but gameRunTime only advances by the time those whole people took,
        // so the remainder carries over to the next call.
        float rate = People_Recove_H_TO_S;
        long added = (long)((Time.time - gameRunTime) * rate);
        leaguePeople += added;
        // Example of the cap: Max_leaguePeople 100, leaguePeople 90 and 30 added gives 120, which
        // is clamped to 100. The rate is then set to 0, so later calls add nothing until
        // Update_Info sets a new rate and start time.
        if (leaguePeople >= Max_leaguePeople)
        {
            leaguePeople = Max_leaguePeople;
            People_Recove_H_TO_S = 0;
        }
        // Moves the reference time forward by the time used for the people added, so the next call
        // counts the leftover time as well.
        if (added > 0)
        {
            // Divides by the local rate, which was read before any clamp, so it is never zero when
            // added is positive. In the clamp example it is still 0.5, and gameRunTime moves
            // forward by 30 / 0.5 = 60 seconds.
            gameRunTime += added / rate;
        }
    }
    /// <summary>
    /// Total shown on the alliance badge. It adds the war count, three 0-or-1 flags for new
    /// comments, price refreshes and group buys, two counters from the player's data, and 1 if any
    /// group-purchase items exist.
    /// </summary>
    public int Get_Total_Event()
    {
        UserGameData mUserData = DataMgr.Instance.UserData;
        // Collapses the number of group-purchase items to a flag, so three items add 1, not 3.
        int iGroupPurchased = AllianceShopDataModel.GroupPurchaseItemDatas.Count <= 0 ? 0 : 1;
        return LeagueWar_Count + Get_New_Comment_count() + Get_New_REFESH_PRICE_count() + Get_New_GROUP_BUY_count() + mUserData.Alliance_HELP_NUM + mUserData.Alliance_LEAGUE_GIFT + iGroupPurchased;
    }
    public int Get_New_Comment_count()
    {
        return Get_New_Count("ACommentT", Last_COMMENT_Time);
    }

    public int Get_New_REFESH_PRICE_count()
    {
        return Get_New_Count("AREFESHPRICET", Last_REFESH_PRICE_Time);
    }

    public int Get_New_GROUP_BUY_count()
    {
        return Get_New_Count("AGROUPBUYT", Last_GROUP_BUY_Time);
    }

    /// <summary>
    /// Returns 1 when the server timestamp _compare is newer than the value stored locally under
    /// _key, and 0 otherwise. A timestamp of 0 means nothing has happened yet and always gives 0.
    /// If no stored value exists, any non-zero timestamp counts as new.
    /// </summary>
    int Get_New_Count(string _key, int _compare)
    {
        if (_compare == 0)
            return 0;
        if (PlayerPrefs.HasKey(_key))
        {
            // Example: stored "1500" and _compare 1400 gives 0. With _compare 1500 the test is not
            // strictly greater, so an equal timestamp still returns 1. A stored string that is not
            // a number makes long.Parse throw.
            if (long.Parse(PlayerPrefs.GetString(_key)) > _compare)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }
        else
        {
            return 1;
        }
    }
}

/// <summary>
/// Per-player alliance data: the player's own league, a scratch league, other leagues and member
/// lists, plus the handler that turns server attribute batches into state changes and UI events.
/// </summary>
public class UserLeagueData
{
    /// <summary>
    /// SelfLeague数据专属接口，属性可以被访问，但是不能被修改，也不应该被修改
    /// </summary>
    public uint SelfLeagueID
    {
        // Read through the lazy UserLeagueInfo getter, so it never dereferences null. After
        // ClearUserLeagueInfo it reads 0, from a fresh default UserLeague.
        get { return UserLeagueInfo.LeagueID; }
    }
    /// <summary>
    /// 玩家联盟信息，玩家刚加进去或者玩家创建联盟，服务器会发送联盟数据
    /// </summary>
    private UserLeague mUserLeagueInfo;
    /// <summary>
    /// Created on first read, so assigning null here or calling ClearUserLeagueInfo resets the data
    /// to defaults on the next access instead of causing null errors.
    /// </summary>
    public UserLeague UserLeagueInfo
    {
        get
        {
            if (mUserLeagueInfo == null)
            {
                mUserLeagueInfo = new UserLeague();
            }
            return mUserLeagueInfo;
        }
        set 
        {
            mUserLeagueInfo = value;
        }
    }

    /// <summary>
    /// Second UserLeague, filled only through UpdateTempLeagueInfo and kept apart from the player's
    /// own league so that showing another alliance does not overwrite it.
    /// </summary>
    private UserLeague mTempUserLeague;
    public UserLeague TempUserLeague
    {
        get
        {
            if (mTempUserLeague == null)
            {
                mTempUserLeague = new UserLeague();
            }
            return mTempUserLeague;
        }
        set
        {
            mTempUserLeague = value;
        }
    }
    /// <summary>
    /// 搜索或推荐的联盟列表
    /// </summary>
    private List<SimLeagueInfo> mOtherLeague;
    public List<SimLeagueInfo> OtherLeague
    {
        get
        {
            if (mOtherLeague == null)
            {
                mOtherLeague = new List<SimLeagueInfo>();
            }
            return mOtherLeague;
        }
        set 
        {
            mOtherLeague = value;
        }
    }
    /// <summary>
    /// 只有玩家拥有联盟的时候，才会有成员数据
    /// </summary>
    private List<UserLeagueMember> mMyUserLeagueMember;
    public List<UserLeagueMember> MyUserLeagueMember
    {
        get
        {
            if (mMyUserLeagueMember == null)
            {
                mMyUserLeagueMember = new List<UserLeagueMember>();
            }
            return mMyUserLeagueMember;
        }
        set 
        {
            mMyUserLeagueMember = value;
        }
    }
    /// <summary>
    /// 玩家建立联盟时，发送的推荐列表，随机的
    /// </summary>
    private List<UserLeagueMember> mRecruitUserLeagueMember;
    public List<UserLeagueMember> RecruitUserLeagueMember
    {
        get
        {
            if (mRecruitUserLeagueMember == null)
            {
                mRecruitUserLeagueMember = new List<UserLeagueMember>();
            }
            return mRecruitUserLeagueMember;
        }
        set 
        {
            mRecruitUserLeagueMember = value;
        }
    }

	public List<league_member_data> Temp_LeagueMemberData = new List<league_member_data>();

    /// <summary>
    /// Changes only the ID on the existing object, then asks listeners to refresh alliance-war data
    /// for the new league.
    /// </summary>
    public void UpdateUserLeagueID(uint leagueID)
    {
        UserLeagueInfo.LeagueID = leagueID;

        EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>((int)ECoreEventType.eAskForUpdateAllianceWar, true));

    }
    public void UpdateUserLeagueDescribe(string describe)
    {
        UserLeagueInfo.LeagueManifesto = describe;
    }

    /// <summary>
    /// Applies one batch of attribute changes for league _League. The first switch gathers certain
    /// field types for any league into _infos, and the second switch writes fields into local state
    /// only when _League is the player's own league. Events that summarise the batch fire once,
    /// after the loop.
    /// </summary>
    public void Update_Info(uint _League, List<attr_info> attr)
    {
        // Reset for each attribute. It stays 0 unless the field is one of those the castle-info
        // view listens for, which set a value from 2 to 7.
        int iIndicator = 0;
        // Keyed by field type, so a later attribute with the same type replaces an earlier one in
        // the same batch.
        Dictionary<int, attr_info> _infos = new Dictionary<int, attr_info>();
        bool bWarCount = false;
        for (int i = 0; i < attr.Count; i++)
        {
            iIndicator = 0;
            switch (attr[i].fieldType)
            { 
                    // 升级信息返回联盟
                case (int)(EUnionUpdateField.UF_POWER):
                case (int)(EUnionUpdateField.UF_LEVEL_UP_EXP):              //联盟升级经验         
                case (int)(EUnionUpdateField.UF_LEVEL_UP_EXP_LIMIT):        //联盟升级经验上限     
                case (int)(EUnionUpdateField.UF_UPGRADE_MAX_LEVEL):
                case (int)(EUnionUpdateField.UF_UPGRADE_GOLD):              //联盟升级金币数
                case (int)(EUnionUpdateField.UF_UPGRADE_POWER):             //联盟升级战斗力
                case (int)(EUnionUpdateField.UF_UPGRADE_ARMY_CNT):
                case (int)(EUnionUpdateField.UF_UPGRADE_GIFT_LEVEL):
                case (int)(EUnionUpdateField.UF_UPGRADE_GIFT_EXP):

                case (int)(EUnionUpdateField.UF_TERRITORY_GROUP_PURCHASE_TIME):     //联盟团购占领域冷却（GetTimeNow）
                case (int)(EUnionUpdateField.UF_TERRITORY_REFRESH_TIME):            //联盟刷新次数占领域冷却（GetTimeNow）
                case (int)(EUnionUpdateField.UF_TERRITORY_COMMENT_TIME):            //联盟发表言论占领域冷却（GetTimeNow）
                case (int)(EUnionUpdateField.UF_GIFT_LOG_INFO):                     //联盟礼包log信息

                    // These attributes are passed on unchanged in the eUpdateAllianceInfo event.
                    // UF_POWER is also handled in the own-league switch below, so for the player's
                    // own league it is both stored and passed on.
                    _infos[attr[i].fieldType] = attr[i];
                    break;				
                default:
                    break;
            }

            // When the player has no league, SelfLeagueID reads 0, so only a batch tagged with
            // league 0 would reach these writes.
            if (_League == SelfLeagueID)
            {
                switch (attr[i].fieldType)
                {
                    case (int)(EUnionUpdateField.UF_GOLD):           //联盟金币数
                        UserLeagueInfo.LeagueGold = attr[i].int64value;
                        iIndicator = 2;
                        break;
                    case (int)(EUnionUpdateField.UF_POWER)://联盟战斗力                   
                        // Rejects a drop from a non-zero power to exactly 0 and logs it instead,
                        // keeping the last good value. A first value of 0, while the stored power
                        // is still 0, is accepted.
                        if (UserLeagueInfo.LeaguePower != 0 && attr[i].int64value == 0)
                        {
                            Log.E("发送过来的属性值是错误的");
                        }
                        else
                        {
                            UserLeagueInfo.LeaguePower = attr[i].int64value;
                        }
                        iIndicator = 4;
                        break;
                    case (int)(EUnionUpdateField.UF_LEVEL):          //联盟等级     
                        UserLeagueInfo.LeagueLevel = attr[i].int32value;
                        iIndicator = 6;
                        break;
                    case (int)(EUnionUpdateField.UF_MAX_LEVEL):      //联盟最大等级    
                        UserLeagueInfo.LeagueMaxLevel = attr[i].int32value;
                        break;
                    case (int)(EUnionUpdateField.UF_CONTRACTIONDISTION):             //联盟驱逐令数         
                        UserLeagueInfo.leagueContract = attr[i].int64value;
                        iIndicator = 3;
                        break;
                    case (int)(EUnionUpdateField.UF_DRAFT):             //联盟募兵令数         
                        UserLeagueInfo.leagueDraft = attr[i].int64value;
                        break;
                    case (int)(EUnionUpdateField.UF_CASTLE_FLAG_STATUE)://联盟城堡状态                  
                        UserLeagueInfo.LeagueCastle_State = attr[i].int32value;
                        iIndicator = 7;
                        break;
                    case (int)(EUnionUpdateField.UF_TROOPS_WAR_COUNT)://联盟战争数量                  
                        UserLeagueInfo.LeagueWar_Count = attr[i].int32value;
                        // Each of the four counters below also raises a per-category alliance
                        // refresh. It sets bWarCount, so the alliance button label on the main UI
                        // is refreshed once after the loop, however many of these arrive.
                        EventMgr.Instance.DispatchEvent<int>(new CoreEvent<int>((int)ECoreEventType.eAskforUpdateAlliance, (int)EAllianceMessage.War));
                        ///
                        /// 联盟战争红点 2015年6月2日 10:34:49
                        /// 
                        bWarCount = true;
                        break;
                    case (int)(EUnionUpdateField.UF_CASTLE_COMMENT_TIME)://发表言论 
                        UserLeagueInfo.Last_COMMENT_Time = attr[i].int32value;
                        EventMgr.Instance.DispatchEvent<int>(new CoreEvent<int>((int)ECoreEventType.eAskforUpdateAlliance, (int)EAllianceMessage.COMMENT));
                        ///
                        /// 联盟战争红点 2015年6月2日 10:34:49
                        /// 
                        bWarCount = true;
                        break;
                    case (int)(EUnionUpdateField.UF_TER_TORY_REFRESH_PRICE)://刷新次数                        
                        UserLeagueInfo.Last_REFESH_PRICE_Time = attr[i].int32value;
                        EventMgr.Instance.DispatchEvent<int>(new CoreEvent<int>((int)ECoreEventType.eAskforUpdateAlliance, (int)EAllianceMessage.REFESH_PRICE));
                        ///
                        /// 联盟战争红点 2015年6月2日 10:34:49
                        /// 
                        bWarCount = true;
                        break;
                    case (int)(EUnionUpdateField.UF_TER_TORY_GROUP_BUY)://团购次数 
                        UserLeagueInfo.Last_GROUP_BUY_Time = attr[i].int32value;
                        EventMgr.Instance.DispatchEvent<int>(new CoreEvent<int>((int)ECoreEventType.eAskforUpdateAlliance, (int)EAllianceMessage.GROUP_BUY));
                        ///
                        /// 联盟战争红点 2015年6月2日 10:34:49
                        /// 
                        bWarCount = true;
                        break;
                    case (int)(EUnionUpdateField.UF_CASTLE_BASIC_INFO)://联盟城堡基础信息    
                        {
                        // The string value is JSON with kingdom, gridX and gridY. Each is read
                        // back as text and parsed, so a non-numeric value throws, and the
                        // remaining attributes in the batch are then not applied.
                        LitJson.JsonData _JsonCastle_Info = LitJson.JsonMapper.ToObject(attr[i].stringvalue);

                        UserLeagueInfo.Castle_KindID = uint.Parse(_JsonCastle_Info["kingdom"].ToString());
                        UserLeagueInfo.Castle_PosX = int.Parse(_JsonCastle_Info["gridX"].ToString());
                        UserLeagueInfo.Castle_PosY = int.Parse(_JsonCastle_Info["gridY"].ToString());
                        }
                        break;
                    case (int)(EUnionUpdateField.UF_CASTLE_PEOPLE_INFO)://联盟驻扎状态                   
                    {
                        LitJson.JsonData _JsonLeague_Info = LitJson.JsonMapper.ToObject(attr[i].stringvalue);
                        UserLeagueInfo.Max_leaguePeople = long.Parse(_JsonLeague_Info["max_population"].ToString());
                        UserLeagueInfo.leaguePeople = long.Parse(_JsonLeague_Info["cur_population"].ToString());
                        // The server sends output per hour; dividing by 3600 gives the per-second
                        // rate that Count_League_People uses. For example, 1800 per hour becomes
                        // 0.5 per second.
                        UserLeagueInfo.People_Recove_H_TO_S = float.Parse(_JsonLeague_Info["hour_output"].ToString())/3600;
                        // Resets the start time to now, together with the new population, so
                        // Count_League_People counts growth only from this snapshot.
                        UserLeagueInfo.gameRunTime = Time.time;
                        iIndicator = 5;
						EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>((int)ECoreEventType.eUnionActiveChange, true));
                        break;
                    }
                    case (int)(EUnionUpdateField.UF_TERRITORY_SCHEDULE_COUNTDOWN)://联盟城堡流放倒计时                  
                        UserLeagueInfo.Castle_Exile_Time = attr[i].int32value;
                        break;
                    case (int)(EUnionUpdateField.UF_POWER_CASTLE):                              //联盟城堡战力
                        UserLeagueInfo.League_City_Power = attr[i].int64value;
                        break;                                                                                                                         
                    case (int)(EUnionUpdateField.UF_POWER_ARMY):                                //军团战力
                        UserLeagueInfo.League_Army_Power = attr[i].int64value; 
                        break;                                                                                                                         
                    case (int)(EUnionUpdateField.UF_ARMY_CNT):                                  //实时军团数量
                        UserLeagueInfo.League_Army_Count = attr[i].int64value;
                        break;                                                                                                                         
                    case (int)(EUnionUpdateField.UF_ART_THFALL_RECORD)://受击记录（目前游戏内炫耀需要）                     
                        UserLeagueInfo.LoseInfo.UpLoseInfo(attr[i].stringvalue);
                        break;
                    case (int)(EUnionUpdateField.UF_ENEMY_UNION_LIST):
                        DataMgr.Instance.AlliaCasDataMgr.Update_Enemy_List(attr[i].stringvalue); 
                        break;
                    case (int)(EUnionUpdateField.UF_FRIENDLY_UNION_LIST):
                        DataMgr.Instance.AlliaCasDataMgr.Update_Friendly_List(attr[i].stringvalue);
                        break;
                    case (int)(EUnionUpdateField.UF_ZONE_BUY_TIMES):
                        DataMgr.Instance.AlliaCasDataMgr.Update_Zone_Buy_Times(attr[i].int32value);
                        break;
                    case (int)(EUnionUpdateField.UF_PALACE):
                        UserLeagueInfo.MaxMemeber = attr[i].int32value;
                        break;
                    case (int)(EUnionUpdateField.UF_BUY_ZONE_LIST):
                        DataMgr.Instance.AlliaCasDataMgr.Update_Zone_Occupy(attr[i].stringvalue);
                        break;
                    case (int)(EUnionUpdateField.UF_GIFT_LEVEL):
                        // Writes through DataMgr.Instance.LeagueData rather than this instance's
                        // UserLeagueInfo directly, then asks the alliance gift UI to refresh.
                        DataMgr.Instance.LeagueData.UserLeagueInfo.GiftLevel = attr[i].int32value;
                        EventSysteam.RaiseUpdateAllianceGiftUI();
                        break;
                    case (int)(EUnionUpdateField.UF_GIFT_EXP):
                        DataMgr.Instance.LeagueData.UserLeagueInfo.GiftExp = attr[i].int64value;
                        EventSysteam.RaiseUpdateAllianceGiftUI();
                        break;
                }
                // The castle-info event goes out once for each attribute that set iIndicator, and
                // only while the alliance city is open.
                if (DataMgr.Instance.AlliaCasDataMgr.Alliance_City_Opened)
                {
                    if (iIndicator >= 2)
                    {
                        EventMgr.Instance.DispatchEvent<int>(new CoreEvent<int>((int)ECoreEventType.eCityInfomation, iIndicator));
                    }
                }
            }
        }
        // Sent only when at least one collected field was in the batch, so handlers never receive
        // an empty dictionary.
        if (_infos.Count > 0)
        {
            EventMgr.Instance.DispatchEvent<Dictionary<int, attr_info>>(new CoreEvent<Dictionary<int, attr_info>>((int)ECoreEventType.eUpdateAllianceInfo, _infos));
        }
        if (bWarCount)
        {
            EventMgr.Instance.DispatchEvent<EButton>(new CoreEvent<EButton>((int)ECoreEventType.eMainUIUpdateButtonLabel, EButton.BtnAlliance));
        }
    }
    /// <summary>
    /// 从创建或者被别的联盟创建的时候才会获取；创建联盟时一申请联盟，也可以通过该函数进行更新
    /// </summary>
    /// <param name="lInfo"></param>
    public void UpdateSelfLeagueInfo(UserLeague lInfo)
    {
        // Copies into the existing UserLeagueInfo instead of replacing it, so references to that
        // object elsewhere see the new values.
        UserLeagueInfo.UpdateUserLeague(lInfo);
    }

    public void UpdateTempLeagueInfo(UserLeague lInfo)
    {
        TempUserLeague.UpdateUserLeague(lInfo);
    }
    /// <summary>
    /// 搜索联盟和推荐联盟的时候，返回最简洁得的信息，点击申请后会返回联盟详细信息
    /// </summary>
    /// <param name="llist"></param>
    public void UpdateOtherLeagueList(List<SimLeagueInfo> llist)
    {
        if (OtherLeague.Count > 0)
        {
            OtherLeague.Clear();
        }
        // Clears the previous list before swapping in llist, so any code still holding the old
        // list reference sees it empty rather than stale.
        OtherLeague = llist;
    }
    public void AddMyUserLeagueMemberList(UserLeagueMember member)
    {
        MyUserLeagueMember.Add(member);
    }

    /// <summary>
    /// Returns the first entry in OtherLeague with a matching ID, or null. The entry is returned by
    /// reference, typed as UserLeague, which SimLeagueInfo must derive from for the assignment to
    /// compile.
    /// </summary>
    public UserLeague GetOtherLeagueInfo(uint leagueID)
    {
        UserLeague league = null;
        if(OtherLeague.Count > 0)
        {
            for(int i = 0 ; i < OtherLeague.Count ; i++)
            {
                if (OtherLeague[i].LeagueID == leagueID)
                {
                    league = OtherLeague[i];
                    break;
                }          
            }
        }
        return league;
    }

    /// <summary>
    /// Scans the whole list without stopping, so if an ID appears more than once the last match
    /// decides the result. Returns false when no entry matches.
    /// </summary>
    public bool isAppliedthisLeague(uint leagueId)
    {
        bool flag = false;
        foreach (SimLeagueInfo leagueInfo in OtherLeague)
        {
            if (leagueInfo.LeagueID == leagueId) 
            {
                flag = leagueInfo.isApplyed;
            }
        }
        return flag;
    }

    public void ClearUserLeagueInfo()
    {
        // Drops only the player's own league; the member lists, the scratch league and OtherLeague
        // keep their contents.
        mUserLeagueInfo = null;
    }

    /// <summary>
    /// Marks every entry with the given ID as applied, not just the first, so isAppliedthisLeague
    /// returns true whichever duplicate it ends on.
    /// </summary>
    public void SetSimLeagueApplyed(uint leagueId)
    {
        if (OtherLeague.Count > 0)
        {
            foreach (SimLeagueInfo leagueInfo in OtherLeague)
            {
                if (leagueInfo.LeagueID == leagueId)
                {
                    leagueInfo.isApplyed = true;
                }
            }
        }
    }

    public void SetBreakLeagueEvent()
    {
        // The league is cleared before the request and the events below, so any handler that reads
        // UserLeagueInfo in response gets a fresh default with LeagueID 0.
        ClearUserLeagueInfo();
        //获取盟主信息
        NetMgr.Instance.UINetCastleMsg.Send_GetPlayerInfo_Request(0);
        //清空关闭界面
        UIMgr.Instance.Close(EUIPage.UI_AllianceMain);
        EventMgr.Instance.DispatchEvent<int>(new CoreEvent<int>((int)ECoreEventType.eAskForTopIconUpdate, (int)ETopWatch.AllianceUpdate));

        EventMgr.Instance.DispatchEvent<int>(new CoreEvent<int>((int)ECoreEventType.eRefreshNoticeState, 1));

        EventMgr.Instance.DispatchEvent<int>(new CoreEvent<int>((int)ECoreEventType.eRefreshNotice, 0));

        ///
        ///消除红点
        /// 
        EventMgr.Instance.DispatchEvent<EButton>(new CoreEvent<EButton>((int)ECoreEventType.eMainUIUpdateButtonLabel, EButton.BtnAlliance));

        EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>((int)ECoreEventType.eUpdateBuyCityZone, true));
        EventSysteam.RaiseLeaveOrJoinAlliance();
    }
    /// <summary>
    /// Shows a dialog built from three localized strings. The player's choice is passed as an int
    /// to LeagueDestoryClose.
    /// </summary>
    public void LeagueDestoryed()
    {
        UIMgr.Instance.PopupDialog(LeagueDestoryClose, new string[] { I18N.T("alliance_administration_11_1"), I18N.T("research_16"), I18N.T("prompt_info_46") });
    }
    void LeagueDestoryClose(int ret)
    {
        // Only choice 0 tears down the alliance pages and runs the leave sequence. Any other value
        // leaves state unchanged.
        if (ret == 0)
        {
            
            UIMgr.Instance.Close(EUIPage.UI_AllianceHelp);
            UIMgr.Instance.Close(EUIPage.UI_AllianceMain);
            SetBreakLeagueEvent();
        }
    }

    /// <summary>
    /// 創造聯盟旗幟
    /// </summary>
    /// <param name="flagObj">旗幟的父節點</param>
    /// <param name="finfo">說明是什麼旗幟</param>
    public void CreatLeagueFlag(Transform flagObj, LeagueFlagInfo finfo)
    {
        mLeagueFlag _mleagueFlag = flagObj.GetComponent<mLeagueFlag>();

        if (_mleagueFlag != null)
        {
        }
        
    }
}

/// <summary>
/// One alliance member as shown in member lists. LeagueRank is not set in the constructor and
/// starts at 0.
/// </summary>
public class UserLeagueMember
{
    public UserLeagueMember()
    {
        UserID = 0;
        UserName = string.Empty;
        UserFighting = 0;
        UserIsOnline = 0;
        UserJoinTime = 0;
    }
    /// <summary>
    /// 成员ID
    /// </summary>
    public ulong UserID
    {
        get;
        set;
    }
    /// <summary>
    /// 成员名称
    /// </summary>
    public string UserName
    {
        get;
        set;
    }
    /// <summary>
    /// 成员战斗力
    /// </summary>
    public int UserFighting
    {
        get;
        set;
    }
    /// <summary>
    /// 成员在线状态，0不在线，1在线
    /// </summary>
    public int UserIsOnline
    {
        get;
        set;
    }
    /// <summary>
    /// 职位ID
    /// </summary>
    public int LeagueRank
    {
        get;
        set;
    }
    /// <summary>
    /// 加入联盟时间
    /// </summary>
    public long UserJoinTime
    {
        get;
        set;
    }
}

/// <summary>
/// Counts for one troop type. The constructor zeroes every field, and nothing here checks that
/// NormNum and HurtNum relate to AllNum.
/// </summary>
public class UserTroopInfo
{
    public UserTroopInfo()
    {
        ID = 0;
        AllNum = 0;
        NormNum = 0;
        HurtNum = 0;
    }
    /// <summary>
    /// 兵种ID
    /// </summary>
    public int ID
    {
        get;
        set;
    }
    /// <summary>
    /// 兵池数量
    /// </summary>
    public int AllNum
    {
        get;
        set;
    }
    /// <summary>
    /// 普通士兵数量
    /// </summary>
    public int NormNum
    {
        get;
        set;
    }
    /// <summary>
    /// 伤兵数量
    /// </summary>
    public int HurtNum
    {
        get;
        set;
    }
}
