/*
 * Holds one castle's client-side state: resources, time queues, land plots, troops, buffs and
 * assorted limits. The guid constructor fills defaults, creates one time queue per TimeQueueType
 * value, and builds every land plot from the "land_info" config table. The remaining methods look
 * up and change those collections by id or type, and TimeMgr reads and advances the Res_ fields
 * each second. The parameterless constructor leaves every collection null.
 */
using System;
using System.Collections.Generic;
using System.Collections.Generic;
using proto.new_message;

public class UserCastleInfo
{
    public CityBuffAttribute BuffAttri;
    public ResourceData Res_food;
    public ResourceData Res_wood;
    public ResourceData Res_stone;
    public ResourceData Res_iron;
    public ResourceData Res_sliver;
    public ResourceData Res_popu;
    public ResourceData Res_magic;
    public ResourceData Res_culture;
    public ResourceData Res_OutputGold;
    public ResourceData Res_OutputPopulation;
    public List<TimeQueueData> TimeQueues;
    public Dictionary<int, CityLandInfo> CityLands;
    public Dictionary<string, UserTroopInfo> Troops;
    public List<UserTroopInfo> Armys;
    public List<UserTroopInfo> Traps;
    public List<uint> CityBuffList;
    public List<proto.new_message.CityRelicInfo> RelicInfos;

    /// <summary>
    /// Nothing is initialised here, so the lists, dictionaries and ResourceData fields stay null.
    /// </summary>
    public UserCastleInfo()
    {
    }
    public UserCastleInfo(uint guid)
    {
        GUID = guid;
        KingID = 0;
        Name = string.Empty;
        IconID = 0;
        Level = 0;
        PosX = 0;
        PosY = 0;
        Race = RaceType.none;
        State = CastleState.Normal;
        PreArmyNum = 0;
        MaxMarchCount = 0;
        TrapMaxNum = 0;
        TroopMaxNum = 0;
        HurtMaxNum = 0;
        HurtTrapMaxNum = 0;
        LastDefenseTime = 0;
        BuffAttri = new CityBuffAttribute();
        Res_food = new ResourceData();
        Res_wood = new ResourceData();
        Res_stone = new ResourceData();
        Res_iron = new ResourceData();
        Res_sliver = new ResourceData();
        Res_popu = new ResourceData();
        Res_magic = new ResourceData();
		Res_culture = new ResourceData();
		Res_OutputGold = new ResourceData();
		Res_OutputPopulation = new ResourceData();
        Troops = new Dictionary<string, UserTroopInfo>();
        Armys = new List<UserTroopInfo>();
        Traps = new List<UserTroopInfo>();
        CityBuffList = new List<uint>();
		PrisonList = new List<proto.new_message.PrisoHeroInfo>();
        RelicInfos = new List<proto.new_message.CityRelicInfo>();

        TimeQueues = new List<TimeQueueData>();
        // Each TimeQueueType value gets exactly one TimeQueueData with maximum 1. The lookups
        // below stop at the first match by type, so for a castle built this way they find every
        // type.
        foreach (TimeQueueType t in Enum.GetValues(typeof(TimeQueueType)))
        {
            TimeQueueData td = new TimeQueueData(t, 1);
            TimeQueues.Add(td);
        }

        CityLands = new Dictionary<int, CityLandInfo>();
		{
			// Each table key is parsed as the land id. An isout value of "0" gives false and any
			// other value gives true. A non-numeric key, size or build entry makes int.Parse
			// throw.
			Dictionary<string, Dictionary<string, string>> skinTbl = ConfigMgr.Instance.getTable("land_info");
			foreach (string i in skinTbl.Keys)
			{
                CityLandInfo t = new CityLandInfo();
				t.LandID = int.Parse(i);
                t.isOut = skinTbl[i]["isout"] == "0" ? false : true;
				t.Size = int.Parse(skinTbl[i]["size"]);

                string buildIDstr = skinTbl[i]["build"];
                // A build value of "3|7" adds 3 and 7 to FixBType, while "5" adds just 5.
                if (buildIDstr.Contains("|"))
                {
                    string[] endd = buildIDstr.Split('|');
                    for (int j = 0; j < endd.Length; j++)
                    {
                        t.FixBType.Add(int.Parse(endd[j]));
                    }
                }
                else
                {
                    t.FixBType.Add(int.Parse(buildIDstr));
                }

				// Dictionary.Add throws if two keys parse to the same id, such as "1" and "01".
				CityLands.Add(t.LandID, t);
			}
			Log.DTag("logic", "地格信息初始化完毕");
		}
    }
    /// <summary>
    /// ID
    /// </summary>
    public uint GUID { get; set; }
    /// <summary>
    /// 君主GUID
    /// </summary>
    public uint KingID { get; set; }
    /// <summary>
    /// 玩家名字
    /// </summary>
    public string Name { get; set; }
    /// <summary>
    /// 头像ID
    /// </summary>
    public int IconID { get; set; }
    /// <summary>
    /// 君主等级
    /// </summary>
    public int Level { get; set; }
    /// <summary>
    /// 玩家位置x
    /// </summary>
    public int PosX { get; set; }
    /// <summary>
    /// 玩家位置y
    /// </summary>
    public int PosY { get; set; }
    /// <summary>
    /// 君主所属种族(种族属性-幼年已成年或老年等状态互换属性)
    /// </summary>
    public RaceType Race { get; set; }
    /// <summary>
    /// 玩家状态(系统设定-比如被打败是否在免战牌状态)
    /// </summary>
    public CastleState State;
    /// <summary>
    /// 基础值(自创建用户起不会更改)
    /// </summary>
    public long PreArmyNum { get; set; }
    /// <summary>
    /// 城市出行队列上限
    /// </summary>
    public int MaxMarchCount { get; set; }
    /// <summary>
    /// 陷阱上限人数
    /// </summary>
    public long TrapMaxNum { get; set; }
    /// <summary>
    /// 兵上限人数
    /// </summary>
    public long TroopMaxNum { get; set; }
    /// <summary>
    /// 兵+陷阱
    /// </summary>
    public long HurtTrapMaxNum { get; set; }
    /// <summary>
    /// 总兵力
    /// </summary>
    public long TroopSize { get; set; }
    /// <summary>
    /// 行军速度
    /// </summary>
    public int TroopSpeed { get; set; }
    /// <summary>
    /// 总陷阱容量
    /// </summary>
    public long TrapSize { get; set; }
    //增加相应的行军速度
    // 用于行走距离计算---------------------------------------------
    /// <summary>
    /// 可占领土地+行军速度
    /// </summary>
    public int March_Speed_Increase { get; set; }
    /// <summary>
    /// 中立市场/中立怪物营地/妖兽行军速度
    /// </summary>
    public int Monster_March_Speed_Increase { get; set; }
    /// <summary>
    /// 交易市场+行军速度
    /// </summary>
    public int Trade_March_Speed_Increase { get; set; }
    /// <summary>
    /// 蛮族雇佣兵数量
    /// </summary>
    public long Max_Barbarian_Hire_Num { get; set; }
    /// <summary>
    /// 蛮族剩余招募数量
    /// </summary>
    public long Left_Barbarian_Hire_Num { get; set; }
    /// <summary>
    /// 同盟雇佣兵数量
    /// </summary>
    public long Max_League_Hire_Num { get; set; }
    /// <summary>
    /// 同盟剩余招募数量
    /// </summary>
    public long Left_League_Hire_Num { get; set; }
    /// <summary>
    /// 个人载重增加
    /// </summary>
    public long Weight_Add { get; set; }
    /// <summary>
    /// 伤兵上限人数
    /// </summary>
    public long HurtMaxNum { get; set; }
    /// <summary>
    /// 现有援助兵
    /// </summary>
    public long Cur_Aid { get; set; }
	/// <summary>
	///	最大援兵城市容纳上限
	/// </summary>
	public long MAX_AID_CAP { get; set; }

	/// <summary>
	/// 监狱英雄列表
	/// </summary>
	public List<proto.new_message.PrisoHeroInfo> PrisonList{ get; set; }
	
	/// <summary>
	/// 监狱id
	/// </summary>
	public int PrisonLandId { get; set; }
	
	/// <summary>
	/// 大使馆状态
	/// </summary>
	public int embassy_State { get; set; }

    /// <summary>
    /// 联盟领土范围
    /// </summary>
    public int LeagueRange { get; set; }

    /// <summary>
    /// 上一次遭遇攻击的时间
    /// </summary>
    public ulong LastDefenseTime { get; set; }

    /// <summary>
    /// 最后一次出征的行动类型
    /// </summary>
    public int LastMarchType { get; set; }

    /// <summary>
    /// 城堡BUFF类型 1、大量资源 2、大量金币
    /// </summary>
    public int CityBuffType { get; set; }

    /// <summary>
    /// 城堡策略 1、保存资源 2、小量建造分享
    /// </summary>
    public int CityMagicType { get; set; }

    /// <summary>
    /// 是否有新的英雄
    /// </summary>
    public int HasNewHero { get; set; }

    /// <summary>
    /// Returns how much of a 3600-unit window, counted in ServerTime's units, remains since
    /// LastDefenseTime; 0 means no recorded attack. When more than 3600 has passed, the unsigned
    /// subtraction wraps to a huge value that the check clamps to 0. For example, 600 elapsed gives
    /// 3000, and 4000 elapsed gives 0.
    /// </summary>
    public int LeftFireTime
    {
        get
        {
            if (LastDefenseTime == 0)
                return 0;

            ulong temp = 60 * 60 - (NetMgr.Instance.ServerTime - LastDefenseTime);

            if (temp > 60 * 60)
                temp = 0;

            return Convert.ToInt32(temp);
        }
    }

    /// <summary>
    /// 最新基础属性
    /// </summary>
    public void UpdateBaseInfo(UserCastleInfo Info)
    {
        // Copies only the base attributes and the March queue maximum. GUID, Name, resources,
        // lands, troops and the other queues are left as they were.
        KingID = Info.KingID;
        IconID = Info.IconID;
        PosX = Info.PosX;
        PosY = Info.PosY;
        Race = Info.Race;
        Level = Info.Level;
        MaxMarchCount = Info.MaxMarchCount;
        SetQueueMaxNum(TimeQueueType.March, Info.GetQueueMaxNum(TimeQueueType.March));
        State = Info.State;
    }
    public bool AddBuild(int landId, CityBuildInfo bInfo)
    {
        bool tmpResult = false;
		if (CityLands.ContainsKey(landId))
        {
            if (CityLands[landId] != null)
            {
				// An existing building object is updated in place with the new id and state rather
				// than replaced, so existing references to it stay valid.
				if( CityLands[landId].Build == null ) 
				{
					CityLands[landId].Build = bInfo;                        
				}
				else
				{
					CityLands[landId].Build.UpdateInfo(bInfo.BuildID, bInfo.State);
				}
				// A prison building stores its land id on the castle DataMgr reports as current,
				// which need not be this instance, and then requests the prison list.
				if( bInfo.BuildType == BuildingType.btype_prison ) 
				{	
					UserCastleInfo user = DataMgr.Instance.GetCurCastleInfo();
					user.PrisonLandId = landId;
        			UIPrisonMsg.ReqPrisonList();
				}
				tmpResult = true;
            }
            else
            {
                // Both a null entry and an unknown land id are logged and give false.
                Log.W("=====地块信息错误 id:{0}======", landId);
            }
        }
        else
        {
            Log.W("=====未知地块 id:{0}======", landId);
        }

        return tmpResult;
    }

    public bool SetLand(int landId, landState state)
    {
        bool tmpResult = false;
        // Returns true only when the id exists with a non-null entry; otherwise it logs an error
        // and changes nothing.
        if (CityLands.ContainsKey(landId))
        {
            if (CityLands[landId] != null)
            {
                CityLands[landId].State = state;
                tmpResult = true;
            }
            else
            {
                Log.ETag("logic", "地块信息错误 id:{0}======", landId);
            }
        }
        else
        {
            Log.ETag("logic", "未知地块 id:{0}======", landId);
        }

        return tmpResult;
    }

    /// <summary>
    /// A type with no queue is ignored silently.
    /// </summary>
    public void SetQueueMaxNum(TimeQueueType type, int maxNum)
    {
        for (int i = 0; i < TimeQueues.Count; i++)
        {
            if (TimeQueues[i].Type == type)
            {
                TimeQueues[i].MaxNum = maxNum;
                break;
            }
        }
    }

    /// <summary>
    /// Returns 0 when no queue has the type.
    /// </summary>
    public int GetQueueMaxNum(TimeQueueType type)
    {
        int tmpMaxNum = 0;

        for (int i = 0; i < TimeQueues.Count; i++)
        {
            if (TimeQueues[i].Type == type)
            {
                tmpMaxNum =TimeQueues[i].MaxNum;
                break;
            }
        }

        return tmpMaxNum;
    }

    /// <summary>
    /// Returns null when no queue has the type, which callers that dereference the result must
    /// allow for.
    /// </summary>
    public TimeQueueData GetTimeQueue(TimeQueueType type)
    {
        TimeQueueData barList = null;
        for (int i = 0; i < TimeQueues.Count; i++)
        {
            if (TimeQueues[i].Type == type)
            {
                barList = TimeQueues[i];
                break;
            }
        }

        return barList;
    }

    /// <summary>
    /// Creates UIBars on first use and overwrites any bar with the same BarID.
    /// </summary>
    public void AddTimeQueueBar(BarInfo binfo)
    {
        if (binfo == null)
            return;

        TimeQueueData barList = GetTimeQueue(binfo.Type);

        if (barList.UIBars == null)
            barList.UIBars = new Dictionary<UInt64, BarInfo>();
            
        barList.UIBars[binfo.BarID] = binfo;
    }

    /// <summary>
    /// 刷新主堡(MB)时间队列
    /// </summary>
    /// <param name="binfo"></param>
    public void Add_MB_TimeQueueBar(BarInfo binfo)
    {
        // Unlike AddTimeQueueBar, this does not create UIBars, so UIBars must already exist. A
        // duplicate BarID is logged and the first bar is kept.
        TimeQueueData barList = GetTimeQueue(binfo.Type);
        if (barList.UIBars.ContainsKey(binfo.BarID))
        {
            Log.W("时间队列ID重复！ CityID:{0} ID:{1}", GUID, binfo.BarID);
            return;
        }

        barList.UIBars.Add(binfo.BarID, binfo);
    }

    /// <summary>
    /// Matching is exact and case-sensitive. Any other name, including culture, returns 0.
    /// </summary>
    public long GetResNum(string resName)
    {
        if (resName == "food")
        {
            return Res_food.CurrentNum;
        }
        else if (resName == "sliver")
        {
            return Res_sliver.CurrentNum;
        }
        else if (resName == "wood")
        {
            return Res_wood.CurrentNum;
        }
        else if (resName == "iron")
        {
            return Res_iron.CurrentNum;
        }
        else if (resName == "stone")
        {
            return Res_stone.CurrentNum;
        }
        else if (resName == "population")
        {
            return Res_popu.CurrentNum;
        }
        else if (resName == "magic")
        {
            return Res_magic.CurrentNum;
        }
        else
        {
            return 0;
        }
    }

    public void SortTroops()
    {
        UIUsefulTool.DictonarySort(Troops);
    }

    /// <summary>
    /// An unknown troop id returns 0.
    /// </summary>
    public int GetTroopNormalNum(string troopId)
    {
        int num = 0;
        if (Troops.ContainsKey(troopId))
        {
            UserTroopInfo tmpInfo = Troops[troopId];
            num = tmpInfo.NormNum;
        }
        return num;
    }

    /// <summary>
    /// Always stores the new race and reports only whether it changed.
    /// </summary>
    public bool UpdateRace(RaceType rType)
    {
        bool tmpResult = false;
        if(Race != rType)
        {
            tmpResult = true;
        }
        Race = rType;
        return tmpResult;
    }
    /// <summary>
    /// A lower level is still stored, but only a rise returns true. For example, 5 to 6 returns
    /// true, and 6 to 4 sets 4 and returns false.
    /// </summary>
    public bool UpdateLevel(int lv)
    {
        bool tmpResult = false;
        int oldLevel = Level;
        Level = lv;
        if(Level>oldLevel)
        {
            tmpResult = true;
        }
        return tmpResult;
    }

    /// <summary>
    /// Counts only lands whose State is landState.normal.
    /// </summary>
    public int GetUnlockedLandNum()
    {
        int tmpOpened = 0;
        foreach (CityLandInfo tmpLandInfo in CityLands.Values)
        {
            if (tmpLandInfo.State != landState.normal)
                continue;

            tmpOpened++;
        }
        return tmpOpened;
    }
}
