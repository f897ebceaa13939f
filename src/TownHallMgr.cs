/*
 * Turns the current castle's data into display strings and groups them into nested string
 * dictionaries for the town hall panels: one outer dictionary per panel, holding inner
 * dictionaries from table keys to already formatted values. GetAndRechangeData fills the
 * first-level InfoGroup and refreshes the cached Castle. The GetAadRechangeSecond_* methods
 * rebuild one second-level group each, and all but the army method read the Castle field without
 * refreshing it first. Per-resource bonus percentages come from the server: Send_GetAttr_Request
 * sends the requests, and Get_attr_comprise_response merges the results into the same "Adding"
 * dictionaries. A separate request and response pair keeps the latest self-cast magic state for
 * each castle.
 */
using System.Collections.Generic;
using UnityEngine;
using proto.new_message;
using ProtoBuf;

/// <summary>
/// Every builder method clears and refills the same dictionary instances held in these fields. A
/// panel that keeps a reference to a group sees the new values after the next rebuild, without
/// fetching the group again.
/// </summary>
public class TownHallMgr : MonoBehaviour {
    //TITLE
    public const string armyType = "armyType";
    public const string res_food = "res_food";
    public const string res_wood = "res_wood";
    public const string res_stone = "res_stone";
    public const string res_iron = "res_iron";
    public const string res_silver = "res_silver";
    public const string res_culture = "res_culture";
    //点击部队出现面板
    //表的内容
    private const string armyfield_haveCount = "btn_city_management_13";
    private const string armyfield_serviceMaxCount = "btn_city_management_14";
    private const string armyfield_marchQueue = "btn_city_management_15";
    private const string armyfield_goutCount = "btn_city_management_16";
    private const string armyfield_reinforcementsCount = "btn_city_management_17";
    private const string armyfield_reinforcementsMaxCount = "btn_city_management_18";

    #region 资源
    //点击资源出现的面板
    //表的内容
    private const string ResComon_haveCount = "btn_city_management_20";
    private const string ResComon_MaxCount = "btn_city_management_22";
    private const string ResComon_addSpeed = "btn_city_management_21";
    private const string ResComon_cost = "btn_city_management_23";
    private const string ResComon_haveCulture = "system_8";
    private const string ResComon_cultureAdd = "system_9";
    private const string ResComon_cultureAddSpeed = "system_10";
    #endregion 
    //第二层部队信息
    public const string army_Info = "btn_city_management_army_1";
    public const string my_army = "btn_city_management_army_15";
    public const string my_reinforcements = "btn_city_management_army_16";
    public const string my_hospital = "btn_city_management_army_17";
    //第二层部队信息：
    //TitleName
    private const string armyfield_reserveservice = "btn_city_management_army_4";
    private const string maxFreeweight = "btn_city_management_army_7";
    private const string trap = "btn_city_management_army_9";
    private const string maxtrap = "btn_city_management_army_10";
    //My_military
    private const string wounded = "btn_city_management_army_13";
    private const string maxwounded = "btn_city_management_army_14";
    //My_reinforcements里面的内容表里是一样的


    ///第3层资源信息界面
    //Title
    /// <summary>
    /// 当前资源  图片不变  只取数字
    /// </summary>
    public const string addingfood = "btn_city_management_res_21";
    public const string addingwood = "btn_city_management_res_22";
    public const string addingstone = "btn_city_management_res_23";
    public const string addingiron = "btn_city_management_res_24";
    public const string addingsilver = "btn_city_management_res_25";
    public const string addingculture = "system_11";
    //资源处于采集地的文字  资源图片根据编号

    public const string food_worksite = "btn_city_management_res_13";
    public const string wood_worksite = "btn_city_management_res_14";
    public const string stone_worksite = "btn_city_management_res_15";
    public const string iron_worksite = "btn_city_management_res_16";
    public const string silver_worksite = "btn_city_management_res_17";
    public const string culture_worksite = "64";

    //加成的部分
    private const string addingTec = "btn_city_management_res_6";
    private const string addingHero = "btn_city_management_res_7";
    private const string addingSystem = "btn_city_management_res_8";
    private const string addingRace = "btn_city_management_res_9";
    private const string addingBuff = "btn_city_management_res_10";
    private const string addingVip = "btn_city_management_res_11";
    private const string adRelics = "btn_city_management_res_39";
    private const string addingAll = "btn_city_management_res_12";

    /// <summary>
    /// Attribute names that Send_GetAttr_Request sends to the server in this order: food, wood,
    /// stone, iron, silver, culture.
    /// </summary>
    private const string attrName_food_speed = "food_speed";
    private const string attrName_wood_speed = "wood_speed";
    private const string attrName_stone_speed = "stone_speed";
    private const string attrName_iron_speed = "iron_speed";
    private const string attrName_silver_speed = "silver_speed";
    private const string attrName_culture_speed = "culture_speed";

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null before the component wakes and
    /// after it is destroyed. If several instances exist, the last one to wake wins.
    /// </summary>
    static TownHallMgr Inst;
    public static TownHallMgr Instance { get { return Inst; } }

    /// <summary>
    /// First-level panel data. The inner dictionaries are the fixed fields below, re-added after
    /// each clear. Assigning through the setter replaces only the outer map.
    /// </summary>
    Dictionary<string, Dictionary<string, string>> _InfoGroup= new Dictionary<string, Dictionary<string, string>>();
    Dictionary<string, string> army_fieldInfo = new Dictionary<string, string>();
    Dictionary<string, string> res_food_fieldInfo = new Dictionary<string, string>();
    Dictionary<string, string> res_wood_fieldInfo = new Dictionary<string, string>();
    Dictionary<string, string> res_stone_fieldInfo = new Dictionary<string, string>();
    Dictionary<string, string> res_iron_fieldInfo = new Dictionary<string, string>();
    Dictionary<string, string> res_silver_fieldInfo = new Dictionary<string, string>();
    Dictionary<string, string> res_culture_fieldInfo = new Dictionary<string, string>();

    /// <summary>
    /// Cached castle record. GetAndRechangeData and GetAadRechangeSecond_ArmyInfo re-fetch it, and
    /// c2s_get_attr_comprise_request fetches it only when it is null. The resource builders and
    /// both network handlers read it as it is.
    /// </summary>
    public UserCastleInfo Castle;

    public Dictionary<string, Dictionary<string, string>> InfoGroup
    {
        get { return _InfoGroup; }
        set { _InfoGroup = value; }
    }
    /// <summary>
    /// Army sub-panels keyed by army_Info, my_army, my_reinforcements and my_hospital.
    /// </summary>
    public Dictionary<string, Dictionary<string, string>> _Second_armyInfoGroup= new Dictionary<string, Dictionary<string, string>>();
    Dictionary<string, string> Second_army_Info = new Dictionary<string, string>();
    Dictionary<string, string> Second_army = new Dictionary<string, string>();
    Dictionary<string, string> Second_reinforcements = new Dictionary<string, string>();
    Dictionary<string, string> Second_hospital = new Dictionary<string, string>();

    public Dictionary<string, Dictionary<string, string>> Second_armyInfoGroup
    {
        get { return _Second_armyInfoGroup; }
        set { _Second_armyInfoGroup = value; }
    }

    /// <summary>
    /// Food has two parts: the "Adding" dictionary, with totals plus server bonus rows, and the
    /// "Have" dictionary, with one row per production building. The wood, stone, iron, silver and
    /// culture groups below use the same layout.
    /// </summary>
    public Dictionary<string, Dictionary<string, string>> Second_foodInfoGroup=new Dictionary<string,Dictionary<string,string>>();
    Dictionary<string, string> Second_food_Adding = new Dictionary<string, string>();
    Dictionary<string, string> Second_food_Have = new Dictionary<string, string>();

    public Dictionary<string, Dictionary<string, string>> Second_woodInfoGroup = new Dictionary<string, Dictionary<string, string>>();
    Dictionary<string, string> Second_wood_Adding = new Dictionary<string, string>();
    Dictionary<string, string> Second_wood_Have = new Dictionary<string, string>();

    public Dictionary<string, Dictionary<string, string>> Second_stoneInfoGroup = new Dictionary<string, Dictionary<string, string>>();
    Dictionary<string, string> Second_stone_Adding = new Dictionary<string, string>();
    Dictionary<string, string> Second_stone_Have = new Dictionary<string, string>();

    public Dictionary<string, Dictionary<string, string>> Second_ironInfoGroup = new Dictionary<string, Dictionary<string, string>>();
    Dictionary<string, string> Second_iron_Adding = new Dictionary<string, string>();
    Dictionary<string, string> Second_iron_Have = new Dictionary<string, string>();

    public Dictionary<string, Dictionary<string, string>> Second_silverInfoGroup = new Dictionary<string, Dictionary<string, string>>();
    Dictionary<string, string> Second_silver_Adding = new Dictionary<string, string>();
    Dictionary<string, string> Second_silver_Have = new Dictionary<string, string>();

    public Dictionary<string, Dictionary<string, string>> Second_cultureInfoGroup = new Dictionary<string, Dictionary<string, string>>();
    Dictionary<string, string> Second_culture_Adding = new Dictionary<string, string>();
    Dictionary<string, string> Second_culture_Have = new Dictionary<string, string>();

    /// <summary>
    /// Reusable list of attribute names, refilled by Send_GetAttr_Request before each request.
    /// </summary>
    List<string> m_attr_name = new List<string>();
    /// <summary>
    /// Replaced wholesale by each attribute response for the current castle. Entries are not merged
    /// across responses.
    /// </summary>
    public List<AttrData> m_AttrData=new List<AttrData>();

    //自身魔法信息
    public Dictionary<uint, SelfBuffInfo> SelfBuffByCityIDGroup = new Dictionary<uint, SelfBuffInfo>();
    /// <summary>
    /// Copied unchanged from the last magic info response, whatever castle it was for.
    /// </summary>
    public int op_type;

    /// <summary>
    /// Value type, so entries read from SelfBuffByCityIDGroup are copies, and changing one does not
    /// change the stored entry.
    /// </summary>
    public struct SelfBuffInfo
    {
        public uint buff_id;
        public int left_time;
    }

    /// <summary>
    /// Registers this component as the shared instance, so other code can reach it only after this
    /// script has woken.
    /// </summary>
    void Awake()
    {
        Inst = this;
    }
    /// <summary>
    /// Clears the shared reference so that Instance does not return a destroyed component.
    /// </summary>
    void OnDestroy()
    {
        Inst = null;
    }
    //从Data里面拿出数据进行转换
    public void GetAndRechangeData()
    {
        //酒馆城堡界面收到消息重置界面
        InfoGroup.Clear();
        // Each inner dictionary is filled with Add, which throws on a key that already exists, so
        // all seven must be cleared before refilling. Otherwise a second refresh would fail at the
        // first Add.
        army_fieldInfo.Clear();
        res_food_fieldInfo.Clear();
        res_wood_fieldInfo.Clear();
        res_stone_fieldInfo.Clear();
        res_iron_fieldInfo.Clear();
        res_silver_fieldInfo.Clear();
        res_culture_fieldInfo.Clear();
        // Re-read every time, so the values below always describe the currently selected castle
        // (DataMgr.CCastleGuid) rather than a stale one.
        Castle = DataMgr.Instance.GetCastleInfoByGuid(DataMgr.CCastleGuid);
        //field
        string _armyfield_haveCount = string.Format("{0:N0}", reserveServiceMgr.Instance.CastleArmyCountDic[(int)DataMgr.CCastleGuid]);
        string _armyfield_serviceMaxCount = string.Format("{0:N0}", Castle.TroopMaxNum);//军营人口上限
        // The numerator is the number of march bars currently in the queue, and the denominator is
        // the castle's march queue capacity.
        int _armyfield_marchQueueFenZi = Castle.GetTimeQueue(TimeQueueType.March).UIBars.Count;
        int _armyfield_marchQueueFenMu = Castle.GetQueueMaxNum(TimeQueueType.March);
        // With 2 marches under way and a capacity of 5, the entry reads "2/5".
        string _armyfield_marchQueue = string.Format("{0:N0}/{1:N0}", _armyfield_marchQueueFenZi, _armyfield_marchQueueFenMu);
        string _armyfield_goutCount = string.Format("{0:N0}", Castle.MaxMarchCount);

        // Reinforcement values are written with plain ToString, so unlike the counts above they
        // carry no group separators.
        army_fieldInfo.Add(armyfield_haveCount, _armyfield_haveCount);
        army_fieldInfo.Add(armyfield_serviceMaxCount, _armyfield_serviceMaxCount);
        army_fieldInfo.Add(armyfield_marchQueue, _armyfield_marchQueue);
        army_fieldInfo.Add(armyfield_goutCount, _armyfield_goutCount);
        army_fieldInfo.Add(armyfield_reinforcementsCount, Castle.Cur_Aid.ToString());
        army_fieldInfo.Add(armyfield_reinforcementsMaxCount, Castle.MAX_AID_CAP.ToString());

        //food
        string _ResComon_haveCount = string.Format("{0:N0}", Castle.Res_food.CurrentNum);
        string _ResComon_MaxCount = string.Format("{0:N0}", Castle.Res_food.StoreNum);
        string _ResComon_addSpeed = string.Format("{0:N0}/h", Castle.Res_food.OutputNum);
        string _ResComon_cost = string.Format("{0:N0}/h", Castle.Res_food.ExpendNum);

        // Only food gets a consumption ("cost") row in the first-level data. The wood, stone, iron
        // and silver dictionaries hold exactly three rows: current, maximum and hourly output.
        res_food_fieldInfo.Add(ResComon_haveCount, _ResComon_haveCount);
        res_food_fieldInfo.Add(ResComon_MaxCount, _ResComon_MaxCount);
        res_food_fieldInfo.Add(ResComon_addSpeed, _ResComon_addSpeed);
        res_food_fieldInfo.Add(ResComon_cost, _ResComon_cost);

        //wood
        string _ResComon_woodCount = string.Format("{0:N0}", Castle.Res_wood.CurrentNum);
        // Wood, stone, iron and silver repeat the food pattern with their own Castle.Res_* record.
        string _ResComon_woodMaxCount = string.Format("{0:N0}", Castle.Res_wood.StoreNum);
        string _ResComon_woodaddSpeed = string.Format("{0:N0}/h", Castle.Res_wood.OutputNum);

        res_wood_fieldInfo.Add(ResComon_haveCount, _ResComon_woodCount);
        res_wood_fieldInfo.Add(ResComon_MaxCount, _ResComon_woodMaxCount);
        res_wood_fieldInfo.Add(ResComon_addSpeed, _ResComon_woodaddSpeed);
        //stone
        string _ResComon_stoneCount = string.Format("{0:N0}", Castle.Res_stone.CurrentNum);
        string _ResComon_stoneMaxCount = string.Format("{0:N0}", Castle.Res_stone.StoreNum);
        string _ResComon_stoneaddSpeed = string.Format("{0:N0}/h", Castle.Res_stone.OutputNum);
        res_stone_fieldInfo.Add(ResComon_haveCount, _ResComon_stoneCount);
        res_stone_fieldInfo.Add(ResComon_MaxCount, _ResComon_stoneMaxCount);
        res_stone_fieldInfo.Add(ResComon_addSpeed, _ResComon_stoneaddSpeed);
        //iron
        string _ResComon_ironCount = string.Format("{0:N0}", Castle.Res_iron.CurrentNum);
        string _ResComon_ironMaxCount = string.Format("{0:N0}", Castle.Res_iron.StoreNum);
        string _ResComon_ironaddSpeed = string.Format("{0:N0}/h", Castle.Res_iron.OutputNum);
        string _ResComon_ironcost = string.Format("{0:N0}/h", Castle.Res_iron.ExpendNum);
        res_iron_fieldInfo.Add(ResComon_haveCount, _ResComon_ironCount);
        res_iron_fieldInfo.Add(ResComon_MaxCount, _ResComon_ironMaxCount);
        res_iron_fieldInfo.Add(ResComon_addSpeed, _ResComon_ironaddSpeed);
        //sliver
        string _ResComon_sliverCount = string.Format("{0:N0}", Castle.Res_sliver.CurrentNum);
        string _ResComon_sliverMaxCount = string.Format("{0:N0}", Castle.Res_sliver.StoreNum);
        string _ResComon_sliveraddSpeed = string.Format("{0:N0}/h", Castle.Res_sliver.OutputNum);
        res_silver_fieldInfo.Add(ResComon_haveCount, _ResComon_sliverCount);
        res_silver_fieldInfo.Add(ResComon_MaxCount, _ResComon_sliverMaxCount);
        res_silver_fieldInfo.Add(ResComon_addSpeed, _ResComon_sliveraddSpeed);
        //culture
        string _ResComon_cultureCount = string.Format("{0:N0}", Castle.Res_culture.CurrentNum);
        // Culture has no storage maximum row, and it is listed under the three culture-only keys
        // instead of the shared ones.
        string _ResComon_cultureaddSpeed = string.Format("{0:N0}/h", Castle.Res_culture.OutputNum);
        // ExpendNum is scaled by 0.01 and printed as a percent, so a stored 250 shows as "2.5%"
        // and 100 shows as "1%".
        string _ResComon_culturecost = string.Format("{0}%", Castle.Res_culture.ExpendNum * 0.01);
        res_culture_fieldInfo.Add(ResComon_haveCulture, _ResComon_cultureCount);
        res_culture_fieldInfo.Add(ResComon_cultureAdd, _ResComon_cultureaddSpeed);
        res_culture_fieldInfo.Add(ResComon_cultureAddSpeed, _ResComon_culturecost);



        // The outer map is rebuilt from the same inner instances every time, in a fixed order of
        // army, then the six resources.
        InfoGroup.Add(TownHallMgr.armyType, army_fieldInfo);
        InfoGroup.Add(res_food, res_food_fieldInfo);
        InfoGroup.Add(res_wood, res_wood_fieldInfo);
        InfoGroup.Add(res_stone, res_stone_fieldInfo);
        InfoGroup.Add(res_iron, res_iron_fieldInfo);
        InfoGroup.Add(res_silver, res_silver_fieldInfo);
        InfoGroup.Add(res_culture, res_culture_fieldInfo);

    }

    /// <summary>
    /// 部队住所  （此方法为了给正在升级 建造的建筑 赋表上的数值）
    /// </summary>
    public void GetAadRechangeSecond_ArmyInfo()
    {
        // Clearing is needed here too, because Second_army_Info and Second_reinforcements are
        // filled with Add and would throw on a repeated call.
        Second_armyInfoGroup.Clear();
        Second_army_Info.Clear();
        Second_army.Clear();
        Second_reinforcements.Clear();
        Second_hospital.Clear();
        // Refreshes Castle, so the resource builders called after this method read the current
        // castle.
        Castle = DataMgr.Instance.GetCastleInfoByGuid(DataMgr.CCastleGuid);
        //field
        string _armyfield_haveCount = StringExtend.ToPermil(reserveServiceMgr.Instance.CastleArmyCountDic[(int)DataMgr.CCastleGuid]);//军队总数
        // Counts in this second-level data go through StringExtend.ToPermil instead of "{0:N0}",
        // so the format can differ from the first-level panel.
        string _armyfield_serviceMaxCount = StringExtend.ToPermil(Castle.TroopMaxNum);//军营人口上限
        int _armyfield_marchQueueFenZi = Castle.GetTimeQueue(TimeQueueType.March).UIBars.Count;
        int _armyfield_marchQueueFenMu = Castle.GetQueueMaxNum(TimeQueueType.March);
        // Same numerator and denominator as the first-level march entry, but without group
        // separators, so 2 of 5 shows as "2/5".
        string _armyfield_marchQueue = string.Format("{0}/{1}", _armyfield_marchQueueFenZi, _armyfield_marchQueueFenMu);
        string _armyfield_goutCount = StringExtend.ToPermil(Castle.MaxMarchCount);
        // The army cost row is the castle's food consumption, stored under the resource cost key
        // with a "/h" suffix.
        string _armyfield_cost = string.Format("{0}/h", StringExtend.ToPermil(Castle.Res_food.ExpendNum));
        string _armyfield_tarp;
        {
            // The trap count and the trap limit are plain integers without separator formatting.
            // The limit is read from a fresh castle lookup, not from the cached Castle.
            int Number=reserveServiceMgr.Instance.AllCity_Trap_CountByCityID[(int)DataMgr.CCastleGuid];
            _armyfield_tarp = Number.ToString();
        }
        string _armyfield_tarpmax;
        {
            long Number = DataMgr.Instance.GetCastleInfoByGuid(DataMgr.CCastleGuid).TrapMaxNum;
            _armyfield_tarpmax = Number.ToString();
        }

        string _armyfield_wounded = StringExtend.ToPermil(reserveServiceMgr.Instance.AllCity_hurt_count_CountByCityID[(int)DataMgr.CCastleGuid]);

        Second_army_Info.Add(armyfield_haveCount, _armyfield_haveCount);
        Second_army_Info.Add(armyfield_serviceMaxCount, _armyfield_serviceMaxCount);
        // Reserve soldiers come from reserveServiceMgr's overall total, not from a per-castle
        // entry.
        Second_army_Info.Add(armyfield_reserveservice, StringExtend.ToPermil(reserveServiceMgr.Instance.ReserveServiceAllNum));
        Second_army_Info.Add(armyfield_marchQueue, _armyfield_marchQueue);
        Second_army_Info.Add(armyfield_goutCount, _armyfield_goutCount);
        Second_army_Info.Add(maxFreeweight, Castle.Weight_Add.ToString());
        Second_army_Info.Add(ResComon_cost, _armyfield_cost);
        Second_army_Info.Add(trap, _armyfield_tarp);
        Second_army_Info.Add(maxtrap, _armyfield_tarpmax);
        Second_army_Info.Add(armyfield_reinforcementsCount, Castle.Cur_Aid.ToString());
        Second_army_Info.Add(armyfield_reinforcementsMaxCount, Castle.MAX_AID_CAP.ToString());
        Second_army_Info.Add(wounded, _armyfield_wounded);
        Second_army_Info.Add(maxwounded, Castle.HurtMaxNum.ToString());

        //在这里赋值具体的数值
        AllCity_army_Info m_army_info = reserveServiceMgr.Instance.CastleArmyInfoDic[(int)DataMgr.CCastleGuid];//具体兵种的信息集合
        // Rows of the "my army" panel are keyed by each unit type's key_name from the fight_arms
        // table, looked up by its config id, with the value being all_count.
        for (int i = 0; i < m_army_info.army_InfoGroup.Count; i++)
        {
            army_num_info _army = m_army_info.army_InfoGroup[i];
            string key_name = ConfigMgr.Instance.getTable("fight_arms")[_army.config_id.ToString()]["key_name"];
            // The indexer, not Add, is used here, so two entries that share a key_name do not
            // throw. The later one overwrites the earlier, which means a trap entry can replace a
            // unit entry of the same name.
            Second_army[key_name] = StringExtend.ToPermil(_army.all_count);
        }
        // Traps are listed in the same dictionary as units, after them.
        for (int i = 0; i < m_army_info.trap_InfoGroup.Count; i++)
        {
            army_num_info _army = m_army_info.trap_InfoGroup[i];
            string key_name = ConfigMgr.Instance.getTable("fight_arms")[_army.config_id.ToString()]["key_name"];
            Second_army[key_name] = StringExtend.ToPermil(_army.all_count);
        }
        //第二屏增援界面  数值初始化
        Second_reinforcements.Add(armyfield_reinforcementsCount, Castle.Cur_Aid.ToString());
        // The reinforcement sub-panel repeats the two reinforcement values already present in
        // Second_army_Info.
        Second_reinforcements.Add(armyfield_reinforcementsMaxCount, Castle.MAX_AID_CAP.ToString());
        //在这里医院界面赋值具体的数值
        for (int i = 0; i < m_army_info.army_InfoGroup.Count; i++)
        {
            // The hospital dictionary walks the same unit and trap lists but shows hurt_count
            // instead of all_count, with the same overwrite rule for shared key_names.
            army_num_info _army = m_army_info.army_InfoGroup[i];
            string key_name = ConfigMgr.Instance.getTable("fight_arms")[_army.config_id.ToString()]["key_name"];
            Second_hospital[key_name] = StringExtend.ToPermil(_army.hurt_count);
        }
        for (int i = 0; i < m_army_info.trap_InfoGroup.Count; i++)
        {
            army_num_info _army = m_army_info.trap_InfoGroup[i];
            string key_name = ConfigMgr.Instance.getTable("fight_arms")[_army.config_id.ToString()]["key_name"];
            Second_hospital[key_name] = StringExtend.ToPermil(_army.hurt_count);
        }
        // The four sub-dictionaries are added under fixed keys. The outer map was cleared above,
        // so these Adds cannot collide.
        Second_armyInfoGroup.Add(army_Info, Second_army_Info);
        Second_armyInfoGroup.Add(my_army, Second_army);
        Second_armyInfoGroup.Add(my_reinforcements, Second_reinforcements);
        Second_armyInfoGroup.Add(my_hospital, Second_hospital);
    }
    /// <summary>
    /// 处理食物信息
    /// </summary>
    public void GetAadRechangeSecond_FoodInfo()
    {
        // Reads Castle without re-fetching it, so GetAndRechangeData,
        // GetAadRechangeSecond_ArmyInfo or the attribute request must have set it first. Clearing
        // here also removes any bonus rows that an earlier attribute response wrote into
        // Second_food_Adding.
        Second_foodInfoGroup.Clear();
        Second_food_Adding.Clear();
        Second_food_Have.Clear();
        //现有总量
        string _ResComon_haveCount = Castle.Res_food.CurrentNum.ToString();
        //最大值
        string _ResComon_MaxCount = Castle.Res_food.StoreNum.ToString();
        //每小时生成
        string _ResComon_addSpeed = string.Format("{0}/h", Castle.Res_food.OutputNum.ToString("N0"));
        //每小时消耗
        string _ResComon_cost = string.Format("{0}/h", Castle.Res_food.ExpendNum.ToString("N0"));
        // The current and maximum values use plain ToString while the rates use "N0", so 12345
        // shows as "12345" for the amount and "12,345/h" for the output.
        Second_food_Adding.Add(ResComon_haveCount, _ResComon_haveCount);
        Second_food_Adding.Add(ResComon_MaxCount, _ResComon_MaxCount);
        Second_food_Adding.Add(ResComon_addSpeed, _ResComon_addSpeed);
        Second_food_Adding.Add(ResComon_cost, _ResComon_cost);
        //采集地信息
        List<CityBuildInfo> nongtian = DataMgr.Instance.GetCityBuildListByType(DataMgr.CCastleGuid, BuildingType.btype_nongtian);
        // Iterates every farm-type building of the current castle. With none, the worksite
        // dictionary stays empty but is still added to the group.
        for (int i = 0; i < nongtian.Count; i++)
        {
            //拿到农田产量
            string function_id = ConfigMgr.Instance.getTable("city_building")[nongtian[i].BuildID.ToString()]["function_id"];
            // Two-step table lookup: the building's row in city_building gives function_id, and
            // that id selects the row of city_building_func_c whose func_20 column holds the
            // hourly output.
            string temp = ConfigMgr.Instance.getTable("city_building_func_c")[function_id.ToString()]["func_20"];
            int result;
            // Numeric output is reformatted with separators ("15000" becomes "15,000"). Text that
            // does not parse as an int is kept unchanged before "/h" is appended.
            if (int.TryParse(temp, out result))
            {
                temp = result.ToString("N0");
            }
            string valueOfBuild = string.Format("{0}{1}", temp, "/h");//产出值//值的处理
            string keyOfBuild = ConfigMgr.Instance.getTable("city_building")[nongtian[i].BuildID.ToString()]["key_name"];//名称
            // The 1-based position is appended to the building's key_name, so two buildings
            // sharing a key_name, for example "X" at positions 0 and 1, become "X1" and "X2" and
            // do not collide in Add.
            string key = string.Format("{0}{1}", keyOfBuild, i + 1);
            Second_food_Have.Add(key, valueOfBuild);
        }
        // The group always holds exactly these two entries, the totals and the per-building rows.
        Second_foodInfoGroup.Add(addingfood, Second_food_Adding);
        Second_foodInfoGroup.Add(food_worksite, Second_food_Have);
    }
    /// <summary>
    /// 处理木头信息
    /// </summary>
    public void GetAadRechangeSecond_WoodInfo()
    {
        // Same preconditions as the food method. Castle must already be set, and clearing drops
        // bonus rows written by an earlier attribute response.
        Second_woodInfoGroup.Clear();
        Second_wood_Adding.Clear();
        Second_wood_Have.Clear();
        //现有总量
        string _ResComon_haveCount = Castle.Res_wood.CurrentNum.ToString();
        //最大值
        string _ResComon_MaxCount = Castle.Res_wood.StoreNum.ToString();
        //每小时生成
        string _ResComon_addSpeed = string.Format("{0}/h", Castle.Res_wood.OutputNum.ToString("N0"));
        Second_wood_Adding.Add(ResComon_haveCount, _ResComon_haveCount);
        Second_wood_Adding.Add(ResComon_MaxCount, _ResComon_MaxCount);
        Second_wood_Adding.Add(ResComon_addSpeed, _ResComon_addSpeed);
        //采集地信息
        List<CityBuildInfo> mucai = DataMgr.Instance.GetCityBuildListByType(DataMgr.CCastleGuid, BuildingType.btype_caimuchang);
        // Lumber buildings are read the same way as farms, except that the output comes from
        // column func_22.
        for (int i = 0; i < mucai.Count; i++)
        {
            //拿到产量
            string function_id = ConfigMgr.Instance.getTable("city_building")[mucai[i].BuildID.ToString()]["function_id"];
            string temp = ConfigMgr.Instance.getTable("city_building_func_c")[function_id.ToString()]["func_22"];
            int result;
            if (int.TryParse(temp, out result))
            {
                temp = result.ToString("N0");
            }
            string valueOfBuild = string.Format("{0}{1}", temp, "/h");//产出值
            string keyOfBuild = ConfigMgr.Instance.getTable("city_building")[mucai[i].BuildID.ToString()]["key_name"];//名称
            string key = string.Format("{0}{1}", keyOfBuild, i + 1);
            Second_wood_Have.Add(key, valueOfBuild);
        }
        // Registered under the wood keys so that panels can find the two dictionaries.
        Second_woodInfoGroup.Add(addingwood, Second_wood_Adding);
        Second_woodInfoGroup.Add(wood_worksite, Second_wood_Have);
    }
    /// <summary>
    /// 处理石头信息
    /// </summary>

    public void GetAadRechangeSecond_stoneInfo()
    {
        // Same pattern as wood, built from the stone resource record and quarry buildings.
        Second_stoneInfoGroup.Clear();
        Second_stone_Adding.Clear();
        Second_stone_Have.Clear();
        //现有总量
        string _ResComon_haveCount = Castle.Res_stone.CurrentNum.ToString();
        //最大值
        string _ResComon_MaxCount = Castle.Res_stone.StoreNum.ToString();
        //每小时生成
        string _ResComon_addSpeed = string.Format("{0}/h", Castle.Res_stone.OutputNum.ToString("N0"));
        Second_stone_Adding.Add(ResComon_haveCount, _ResComon_haveCount);
        Second_stone_Adding.Add(ResComon_MaxCount, _ResComon_MaxCount);
        Second_stone_Adding.Add(ResComon_addSpeed, _ResComon_addSpeed);
        //采集地信息
        List<CityBuildInfo> shiCai = DataMgr.Instance.GetCityBuildListByType(DataMgr.CCastleGuid, BuildingType.btype_caishichang);
        for (int i = 0; i < shiCai.Count; i++)
        {
            //拿到产量
            string function_id = ConfigMgr.Instance.getTable("city_building")[shiCai[i].BuildID.ToString()]["function_id"];
            // Stone output is read from column func_24.
            string temp = ConfigMgr.Instance.getTable("city_building_func_c")[function_id.ToString()]["func_24"];
            int result;
            if (int.TryParse(temp, out result))
            {
                temp = result.ToString("N0");
            }
            string valueOfBuild = string.Format("{0}{1}", temp, "/h");//产出值
            string keyOfBuild = ConfigMgr.Instance.getTable("city_building")[shiCai[i].BuildID.ToString()]["key_name"];//名称
            // Numbered suffix, as in the other resources, keeps keys of same-named buildings
            // unique.
            string key = string.Format("{0}{1}", keyOfBuild, i + 1);
            Second_stone_Have.Add(key, valueOfBuild);
        }
        Second_stoneInfoGroup.Add(addingstone, Second_stone_Adding);
        Second_stoneInfoGroup.Add(stone_worksite, Second_stone_Have);
    }
    /// <summary>
    /// 处理铁矿信息
    /// </summary>
    public void GetAadRechangeSecond_ironInfo()
    {
        // Same pattern as wood. Castle must be set beforehand.
        Second_ironInfoGroup.Clear();
        Second_iron_Adding.Clear();
        Second_iron_Have.Clear();
        //现有总量
        string _ResComon_haveCount = Castle.Res_iron.CurrentNum.ToString();
        //最大值
        string _ResComon_MaxCount = Castle.Res_iron.StoreNum.ToString();
        //每小时生成
        string _ResComon_addSpeed = string.Format("{0}/h", Castle.Res_iron.OutputNum.ToString("N0"));
        // Only current, maximum and hourly output rows are added for iron.
        Second_iron_Adding.Add(ResComon_haveCount, _ResComon_haveCount);
        Second_iron_Adding.Add(ResComon_MaxCount, _ResComon_MaxCount);
        Second_iron_Adding.Add(ResComon_addSpeed, _ResComon_addSpeed);
        //采集地信息

        List<CityBuildInfo> tieKuang = DataMgr.Instance.GetCityBuildListByType(DataMgr.CCastleGuid, BuildingType.btype_caitiechang);
        for (int i = 0; i < tieKuang.Count; i++)
        {
            //拿到产量
            string function_id = ConfigMgr.Instance.getTable("city_building")[tieKuang[i].BuildID.ToString()]["function_id"];
            // Iron output is read from column func_26.
            string temp = ConfigMgr.Instance.getTable("city_building_func_c")[function_id.ToString()]["func_26"];

            int result;
            if (int.TryParse(temp, out result))
            {
                temp = result.ToString("N0");
            }
            string valueOfBuild = string.Format("{0}{1}", temp, "/h");//产出值
            string keyOfBuild = ConfigMgr.Instance.getTable("city_building")[tieKuang[i].BuildID.ToString()]["key_name"];//名称
            string key = string.Format("{0}{1}", keyOfBuild, i + 1);
            Second_iron_Have.Add(key, valueOfBuild);
        }
        Second_ironInfoGroup.Add(addingiron, Second_iron_Adding);
        Second_ironInfoGroup.Add(iron_worksite, Second_iron_Have);
    }
    /// <summary>
    /// 处理银矿信息
    /// </summary>
    public void GetAadRechangeSecond_silverInfo()
    {
        // Silver totals are formatted with "{0:N0}", unlike food to iron, whose current and
        // maximum values use plain ToString.
        Second_silverInfoGroup.Clear();
        Second_silver_Adding.Clear();
        Second_silver_Have.Clear();
        //现有总量
        string _ResComon_haveCount = string.Format("{0:N0}", Castle.Res_sliver.CurrentNum);
        //最大值
        string _ResComon_MaxCount = string.Format("{0:N0}", Castle.Res_sliver.StoreNum);
        //每小时生成
        string _ResComon_addSpeed = string.Format("{0}/h", Castle.Res_sliver.OutputNum.ToString("N0"));
        // Three rows, as for wood, stone and iron, with no consumption entry.
        Second_silver_Adding.Add(ResComon_haveCount, _ResComon_haveCount);
        Second_silver_Adding.Add(ResComon_MaxCount, _ResComon_MaxCount);
        Second_silver_Adding.Add(ResComon_addSpeed, _ResComon_addSpeed);
        //采集地信息

        List<CityBuildInfo> yinKuang = DataMgr.Instance.GetCityBuildListByType(DataMgr.CCastleGuid, BuildingType.btype_mingju);
        for (int i = 0; i < yinKuang.Count; i++)
        {
            //拿到产量
            string function_id = ConfigMgr.Instance.getTable("city_building")[yinKuang[i].BuildID.ToString()]["function_id"];
            // Silver buildings are read from column func_6.
            string temp = ConfigMgr.Instance.getTable("city_building_func_c")[function_id.ToString()]["func_6"];
            int result;
            if (int.TryParse(temp, out result))
            {
                temp = result.ToString("N0");
            }
            string valueOfBuild = string.Format("{0}{1}", temp, "/h");//产出值
            string keyOfBuild = ConfigMgr.Instance.getTable("city_building")[yinKuang[i].BuildID.ToString()]["key_name"];//名称
            string key = string.Format("{0}{1}", keyOfBuild, i + 1);
            Second_silver_Have.Add(key, valueOfBuild);
        }
        Second_silverInfoGroup.Add(addingsilver, Second_silver_Adding);
        Second_silverInfoGroup.Add(silver_worksite, Second_silver_Have);
    }
    /// <summary>
    /// 处理文化与科技信息  这部分文化信息跟其他的不一样需要重表现   还包括费用为负需要重表现 
    /// </summary>
    public void GetAadRechangeSecond_CultureInfo()
    {
        // Castle must already be set. Culture uses its own three keys and has no storage maximum.
        Second_cultureInfoGroup.Clear();
        Second_culture_Adding.Clear();
        Second_culture_Have.Clear();
        //现有总量
        string _ResComon_cultureCount = string.Format("{0:N0}", Castle.Res_culture.CurrentNum);
        // The output rate uses the same "N0" plus "/h" format as the other resources.
        string _ResComon_cultureaddSpeed = string.Format("{0}/h", Castle.Res_culture.OutputNum.ToString("N0"));
        // Consumption is stored scaled by 100, so 250 is shown as "2.5%".
        string _ResComon_culturecost = string.Format("{0}%", Castle.Res_culture.ExpendNum * 0.01);
        Second_culture_Adding.Add(ResComon_haveCulture, _ResComon_cultureCount);
        Second_culture_Adding.Add(ResComon_cultureAdd, _ResComon_cultureaddSpeed);
        Second_culture_Adding.Add(ResComon_cultureAddSpeed, _ResComon_culturecost);

        //采集地信息
        List<CityBuildInfo> wenhua = DataMgr.Instance.GetCityBuildListByType(DataMgr.CCastleGuid, BuildingType.btype_school);
        // Per-building rows come from school-type buildings.
        for (int i = 0; i < wenhua.Count; i++)
        {
            //拿到产量
            string function_id = ConfigMgr.Instance.getTable("city_building")[wenhua[i].BuildID.ToString()]["function_id"];
            // The func_32 value is not parsed or reformatted. Whatever text the table holds is
            // shown with "%" appended, for example "5" becomes "5%".
            string temp = ConfigMgr.Instance.getTable("city_building_func_c")[function_id]["func_32"];
            string valueOfBuild = string.Format("{0}%", temp);//产出值
            string keyOfBuild = ConfigMgr.Instance.getTable("city_building")[wenhua[i].BuildID.ToString()]["key_name"];//名称
            string key = string.Format("{0}{1}", keyOfBuild, i + 1);
            Second_culture_Have.Add(key, valueOfBuild);
        }
        Second_cultureInfoGroup.Add(addingculture, Second_culture_Adding);
        Second_cultureInfoGroup.Add(culture_worksite, Second_culture_Have);
    }

    /// <summary>
    /// Sets the sprite to a uniform mid grey (130/255, about 0.51 per channel) with full alpha,
    /// since Unity's three-argument Color constructor sets alpha to 1.
    /// </summary>
    public void setSpritColor(UISprite sp)
    {
        sp.color = new Color(130.0f / 255, 130.0f / 255, 130.0f / 255);
    }
    /// <summary>
    /// Copies server bonus data into the second-level "Adding" dictionaries. It takes the list for
    /// Castle.GUID from the network layer's ResDatas.
    /// </summary>
    void RechangeAttrInfo()
    {
        //这个是按类型的，需要在这里面进行筛选同时类型复制到其他类型里面 rangetype
        List<Res_Data> infoOfGroup = NetMgr.Instance.UINetCastleMsg.ResDatas[Castle.GUID];

        // Each entry is routed by its resource type. Types with no case are skipped, and if
        // several entries share a type, the last one's values remain.
        for (int i = 0; i < infoOfGroup.Count; i++)
        {
            Res_Data info = infoOfGroup[i];
            switch (info.type)
            {
                case Res_Type.food:
                    {
                        SetAddType(info, Second_food_Adding);
                        break;
                    }
                case Res_Type.wood:
                    {
                        SetAddType(info, Second_wood_Adding);
                        break;
                    }
                case Res_Type.stone:
                    {
                        SetAddType(info, Second_stone_Adding);
                        break;
                    }
                case Res_Type.iron:
                    {
                        SetAddType(info, Second_iron_Adding);
                        break;
                    }
                case Res_Type.sliver:
                    {
                        SetAddType(info, Second_silver_Adding);
                        break;
                    }
                case Res_Type.Culture:
                    {
                        SetAddType(info, Second_culture_Adding);
                        break;
                    }
            }
        }
    }
    /// <summary>
    /// Writes eight bonus rows into the given dictionary through the indexer, so repeated responses
    /// overwrite them instead of throwing. Because the target is the same instance held in the
    /// matching Second_*InfoGroup, panels see the rows at once.
    /// </summary>
    void SetAddType(Res_Data resData, Dictionary<string, string> secondAdding)
    {
        // Bonuses are stored scaled by 100, so hero_add 1500 shows as "15%". The float multiply
        // can show fractions, for example 125 shows as "1.25%".
        secondAdding[TownHallMgr.addingHero] = string.Format("{0}%", resData.hero_add * 0.01f);
        secondAdding[TownHallMgr.addingTec] = string.Format("{0}%", resData.tech_add * 0.01f);
        secondAdding[TownHallMgr.addingBuff] = string.Format("{0}%", resData.itemBuff_add * 0.01f);
        // The system bonus is neither scaled nor given a "%" suffix, unlike the other seven rows.
        secondAdding[TownHallMgr.addingSystem] = string.Format("{0}", resData.system_add);
        secondAdding[TownHallMgr.addingVip] = string.Format("{0}%", resData.vip_add * 0.01f);
        secondAdding[TownHallMgr.addingRace] = string.Format("{0}%", resData.race_add * 0.01f);
        secondAdding[TownHallMgr.adRelics] = string.Format("{0}%", resData.relics_add * 0.01f);       
        secondAdding[TownHallMgr.addingAll] = string.Format("{0}%", resData.all_add * 0.01f);       
    }

    /// <summary>
    /// Rebuilds the name list in the fixed six-name order each time, so repeated calls never send
    /// duplicate names.
    /// </summary>
    public void Send_GetAttr_Request()
    {
        m_attr_name.Clear();
        m_attr_name.Add(attrName_food_speed);
        m_attr_name.Add(attrName_wood_speed);
        m_attr_name.Add(attrName_stone_speed);
        m_attr_name.Add(attrName_iron_speed);
        m_attr_name.Add(attrName_silver_speed);
        m_attr_name.Add(attrName_culture_speed);
        c2s_get_attr_comprise_request(m_attr_name);
    }

    /// <summary>
    /// First asks the castle message layer for single attribute additions for each of the six
    /// resource types, then sends one combined request carrying the given names.
    /// </summary>
    public void c2s_get_attr_comprise_request(List<string> m_attr_name)
    {
        NetMgr.Instance.UINetCastleMsg.Single_Attribute_Addition_Request(DataMgr.CCastleGuid, Res_Type.food);
        NetMgr.Instance.UINetCastleMsg.Single_Attribute_Addition_Request(DataMgr.CCastleGuid, Res_Type.wood);
        NetMgr.Instance.UINetCastleMsg.Single_Attribute_Addition_Request(DataMgr.CCastleGuid, Res_Type.stone);
        NetMgr.Instance.UINetCastleMsg.Single_Attribute_Addition_Request(DataMgr.CCastleGuid, Res_Type.iron);
        NetMgr.Instance.UINetCastleMsg.Single_Attribute_Addition_Request(DataMgr.CCastleGuid, Res_Type.sliver);
        NetMgr.Instance.UINetCastleMsg.Single_Attribute_Addition_Request(DataMgr.CCastleGuid, Res_Type.Culture);

        // Castle is fetched only when it is still null, so this works even before any builder has
        // run. An existing Castle is reused even if a different castle is selected.
        byte[] fb_ms = null;
        c2s_get_attr_comprise_request fb = new c2s_get_attr_comprise_request();
        if (Castle == null)
        {
            Castle = DataMgr.Instance.GetCastleInfoByGuid(DataMgr.CCastleGuid);
        }
        // The request targets Castle.GUID, and the response handler later compares against the
        // same field.
        fb.city_id = Castle.GUID;
        fb.attr_name.AddRange(m_attr_name);
        fb_ms = Serialize.GetProtocolBuffer<c2s_get_attr_comprise_request>(fb);
        // Get_attr_comprise_response is passed as the callback for the reply to these bytes.
        NetMgr.Instance.SendMessageToGameSvr(2654, fb_ms, Get_attr_comprise_response);
    }
    //归类分解 不需要进行分解的 改在这里面
    public void Get_attr_comprise_response(byte[] msg)
    {
        // A response is applied only if its city_id still matches the cached Castle. A reply for a
        // castle the player has since left is ignored.
        s2c_get_attr_comprise_response fb = Serialize.Gamelogic_Deserialize<s2c_get_attr_comprise_response>(msg);
        // On a match, the attribute list is replaced and the bonus rows are rebuilt. Calling a
        // resource builder afterwards clears those rows again, so the builders should run before
        // the response arrives.
        if (fb.city_id == Castle.GUID)
        {
            m_AttrData.Clear();
            m_AttrData.AddRange(fb.attr_list);
            RechangeAttrInfo();
        }
    }
   /// <summary>
   /// Asks for self-cast magic info for the cached castle. Castle must already be set, and the
   /// reply is handled by s2c_self_release_magic_info_response.
   /// </summary>
   public void c2s_self_release_magic_Info_request()
    {
        byte[] buf = null;
        c2s_self_release_magic_Info_request req = new c2s_self_release_magic_Info_request();
        // Only the castle id is sent, and the answer is keyed by the castle_id echoed in the
        // response.
        req.castle_id = Castle.GUID;
        buf=Serialize.GetProtocolBuffer<c2s_self_release_magic_Info_request>(req);
        NetMgr.Instance.SendMessageToGameSvr(2816, buf, s2c_self_release_magic_info_response);

    }
   public void s2c_self_release_magic_info_response(byte[] msg)
   {
       // Builds a fresh value from the response and stores it under the castle id from the
       // response, not the cached Castle. This lets replies for any castle be kept.
       s2c_self_release_magic_info_response rsp = Serialize.Gamelogic_Deserialize<s2c_self_release_magic_info_response>(msg);
       SelfBuffInfo selfInfo = new SelfBuffInfo();
       selfInfo.buff_id = rsp.buff_id;
       selfInfo.left_time =rsp.left_time;
       uint guid = rsp.castle_id;
       // Updates the entry if it exists and adds it if not, so there is always exactly one entry
       // per castle id.
       if (SelfBuffByCityIDGroup.ContainsKey(guid))
       {
           SelfBuffByCityIDGroup[guid] = selfInfo;
       }
       else
       {
           SelfBuffByCityIDGroup.Add(guid, selfInfo);
       }
       // op_type is updated before the event is raised, so listeners read both the new map entry
       // and the new op_type.
       op_type = rsp.op_type;

       // Notifies listeners after the state is stored.
       EventSysteam.Raise_SelfMagic();

   }
}
