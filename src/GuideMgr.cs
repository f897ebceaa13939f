/*
 * Runs a step-by-step tutorial whose steps are rows of the "player_guide" config table.
 * InstLableData turns the rows into two maps: one from the previous step to the next step, and one
 * from an event id string to a step. OpenGuide opens a step by creating a BaseGuider from the
 * row's click_type, and CompleteRechange closes a step and saves it to the game server. A step
 * advances when the player clicks the highlighted widget (CurrentEventUIFunc, then
 * CompleteRechange, then OpenRechange), or when WaitEventCompleteFunc builds an event id that
 * matches EventGroup. CurrentGuideID, IsGuideing and the static ISOpenGuide switch are shared by
 * every path, and GuideRoot and the maps must be filled by InstGuide and InstLableData before a
 * step opens. Each frame, Update enforces an optional time limit, shows a skip button once the
 * player has been idle too long, and force-stops the guide when that button is visible but its
 * camera is disabled.
 */
#undef DEBUG
#undef UNITY_EDITOR

using proto;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using proto.new_message;
using DG.Tweening;

/// <summary>
/// Single scene instance: Awake stores it in m_Instance and OnDestroy clears it, so Instance is
/// null before Awake and after destruction.
/// </summary>
public class GuideMgr : MonoBehaviour
{
    #region Attribute
    public enum GuideLayer
    {
        UI = 5,
        UIMostFront = 9
    }
    /// <summary>
    /// Tells OpenRechange how to read its id. With GuideComplete the id is the step just finished,
    /// and its successor is looked up in GuideComplete_typeGroup. With WaitEventComplete the id is
    /// itself the step to open.
    /// </summary>
    public enum condition_type
    {
        GuideComplete=3,
        WaitEventComplete = 4
    }
    /// <summary>
    /// Maps a task id parsed from a "taskclick_&lt;id&gt;" event to the name passed to
    /// UIMgr.GotoTask. The indexer throws KeyNotFoundException for any task id not listed here.
    /// </summary>
    Dictionary<int, string> BtnMap = new Dictionary<int, string>()
    {
        {1360101, "occupation"},
        {1311, "attack"},
    }; 

    private static GuideMgr m_Instance;
    /// <summary>
    /// Static master switch. Awake sets it back to true, and StartGuide, OpenRechange, OpenGuide,
    /// CompleteRechange, CurrentEventUIFunc and WaitEventCompleteFunc all do nothing while it is
    /// false.
    /// </summary>
    public static bool ISOpenGuide = true;
    public static GuideMgr Instance
    {
        get
        { return m_Instance; }
    }

    //理解为是否打开遮罩块的Collider
    public bool maskItem = false;
    internal bool IsCastleGuide;
    internal Transform Temp_CurrentUIwidget;

    UISprite maskSprite;
    bool hasStart = false;
    /// <summary>
    /// curTime, timeLimit and useTime form the time limit. curTime is set in WaitEventCompleteFunc
    /// for taskclick and trigger events, timeLimit is set to 30 in OpenGuide for subGuide "10"
    /// rows, and Update stops the guide once both are positive and more whole seconds have passed
    /// than the limit. Example: curTime 100, limit 30, Time.time 131 gives useTime 31, so the guide
    /// stops.
    /// </summary>
    int curTime;
    int timeLimit;
    int useTime;


	public bool isAllianceGuide;

    
    public bool IsMaskCenter = true;

    /// <summary>
    /// 是否正在引导当中
    /// </summary>
    public bool IsGuideing;

    /// <summary>
    /// 里面存当前的引导ID
    /// </summary>
    internal int CurrentGuideID = 0;
    /// <summary>
    /// Step expected to open next. It is normally equal to CurrentGuideID, but CurrentEventUIFunc
    /// sets it to the successor when that successor waits for an event instead of opening at once.
    /// </summary>
    internal int ReadyGuideID = 0;

    /// <summary>
    /// 玩家点击当前UI去到下一步所需的最长时间
    /// </summary>
    public long MaxCurrentGuideTime=5;

    /// <summary>
    /// DateTime ticks (100 ns units) taken when a step opens or its widget is clicked. A value of 0
    /// turns off the skip-button timer.
    /// </summary>
    internal long CurrentGuideTime;

    /// <summary>
    /// 存储<引导类型,引导下一步骤的ID >
    /// </summary>
    public Dictionary<int, int> GuideComplete_typeGroup = new Dictionary<int, int>();

    /// <summary>
    /// 存储<建筑类型,引导下一步骤的ID>
    /// </summary>
    public Dictionary<int, int> BuildComplete_typeGroup = new Dictionary<int, int>();

    /// <summary>
    /// 存储<事件ID，引导下一步的id>
    /// </summary>
    public Dictionary<string, int> EventGroup = new Dictionary<string, int>();

    /// <summary>
    /// 存储<帝国的任务类型,引导下一步骤的ID>
    /// </summary>
    public Dictionary<int, int> EmpireMission_typeGroup = new Dictionary<int, int>();

    /// <summary>
    /// sometypeComplet_ID_temp and CompletedType_temp hold the arguments that DelayOpenRechange
    /// passes to OpenRechange after an Invoke delay, because Invoke cannot pass parameters.
    /// </summary>
    int sometypeComplet_ID_temp;
    condition_type CompletedType_temp;

    /// <summary>
    /// Guider for the current step. OpenGuide and CompleteRechange both replace it with a fresh
    /// BaseGuider.Create result.
    /// </summary>
    BaseGuider guider;

    internal Transform CurrentUIwidgetParent;
    internal Transform CurrentUIwidget;

    public Transform GuideRoot;
    public Transform Root;


    public GameObject GuideBlock;
    internal GameObject HighBox;
    internal GameObject HighBoxCopy;
    private GameObject Arrowmark;
    public GameObject GuiideMask;
    public bool IsCanToGet;
    internal GameObject GuideCityMask;
    private GameObject btnUiSkip;
    /// <summary>
    /// click_type of the current row, read again every frame in Update to choose which camera's
    /// skip button applies.
    /// </summary>
    private int clickType;
    /// <summary>
    /// cam1 and cam2 are the UICamera components of the UI and most-front cameras, looked up once
    /// on first need in JudgeStopGuide.
    /// </summary>
    private UICamera cam1;
    private UICamera cam2;
    /// <summary>
    /// Whole seconds since CurrentGuideTime, computed in JudgeShowSkip.
    /// </summary>
    private long dtime;
    internal bool HideExtendCamera = false;
    /// <summary>
    /// Last step id sent by Send_SaveGuideStep_Request, so the same step is not sent twice in a
    /// row. It starts at -1, so the first save always goes out.
    /// </summary>
    private int _stepID = -1;
    GameObject GuideDramaPOP;                 //引导剧情弹出框容器
    public GameObject GuideUseMagicUI;        //使用魔法弹出框 容器
    public GameObject JuqingRoot;
    public GameObject Btn_Item_attack_left;
    public GameObject Btn_Item_magic_right;
    public UILabel Left_lbl_Name;
    public UILabel Right_lbl_Name;
    public GameObject left_HighBox;
    public GameObject right_HighBox;


    public GameObject GuideDramaTalk;   //引导NPC对话框 容器
    public GameObject GuideMagicCard;   //引导对话框的魔法卡
    public GameObject GuideAnchorCard;  //引导对话框下一步

    GameObject GuideTalkCollider;


    public GameObject GuideDramaTalkLable;  //显示文字的问题
    public GameObject NpcPic;   //NPC图片

    public GameObject GuideDramaHand;               //引导手
    public Transform RoadRoot_GuideDrama;

    #endregion

    #region Untion3D
    /// <summary>
    /// Subscribes the four EventSysteam handlers. These events are static, so OnDestroy must remove
    /// the same four or they would keep calling into a destroyed manager.
    /// </summary>
    void Awake()
    {
        m_Instance = this;
        maskItem = false;
        ISOpenGuide = true;
        EventSysteam.StartGuide += StartGuideFunc;
        EventSysteam.OnGetTaskReward += OnGetTaskReward;
        EventSysteam.WaitEventComplete += WaitEventCompleteFunc;
        EventSysteam.OnStopGuide += OnStopGuide;
    }
    /// <summary>
    /// Mirrors Awake: unsubscribes, destroys every guider through BaseGuider.DestroyAllGuider and
    /// clears the singleton.
    /// </summary>
    public void OnDestroy()
    {
        EventSysteam.StartGuide -= StartGuideFunc;
        EventSysteam.OnGetTaskReward -= OnGetTaskReward;
        EventSysteam.WaitEventComplete -= WaitEventCompleteFunc;
        EventSysteam.OnStopGuide -= OnStopGuide;
        BaseGuider.DestroyAllGuider();
        m_Instance = null;
    }

    /// <summary>
    /// Raises two WaitEventComplete events for a task reward, one of type Resp and one of type
    /// Trigger, each with 3504 and the task id. When WaitEventCompleteFunc handles them, they form
    /// ids such as "resp_&lt;CurrentGuideID&gt;_3504_&lt;taskId&gt;" and
    /// "trigger_3504_&lt;taskId&gt;".
    /// </summary>
    void OnGetTaskReward(uint taskId)
    {
        EventSysteam.Raise_WaitEventComplete_Handle(BuildCompleteType.Resp, 3504, taskId);
        EventSysteam.Raise_WaitEventComplete_Handle(BuildCompleteType.Trigger, 3504, taskId);
    }
    #endregion

    #region Attribute

    /// <summary>
    /// Fetched from ConfigMgr on every access. Outer keys are step ids as strings, and inner keys
    /// are column names such as click_type, event_id, subGuide, restart_id and stageName.
    /// </summary>
    internal Dictionary<string, Dictionary<string, string>> PlayerGuideTable {
        get { return ConfigMgr.Instance.getTable("player_guide"); }
    }

    /// <summary>
    /// Treats the given id as a finished step and opens whatever follows it in
    /// GuideComplete_typeGroup.
    /// </summary>
    void OnStopGuide(int guide)
    {
        OpenRechange(guide, GuideMgr.condition_type.GuideComplete);
    }

    /// <summary>
    /// 之前引导到那里了继续
    /// </summary>
    public void StartGuide()
    {
        // hasStart is set before ISOpenGuide is checked, so a call made while the guide is off
        // still uses up the single start. StartGuideFunc checks the switch first to avoid this.
        if (hasStart)
        {
            return;
        }
        hasStart = true;
        if (!GuideMgr.ISOpenGuide)
        {
            return;
        }
        // LessonStep is the last step the server recorded, as sent by Send_SaveGuideStep_Request.
        CurrentGuideID = DataMgr.Instance.UserData.LessonStep;
        ReadyGuideID = CurrentGuideID;
        Log.DTag("guide", "开始引导 StartGuide CurrentGuideID:{0}", CurrentGuideID);

		// Zero means nothing is saved. Passing 1 as a finished step opens the row that
		// GuideComplete_typeGroup maps 1 to.
		if (DataMgr.Instance.UserData.LessonStep == 0)
		{
            Log.G("StartGuide 开始新手强制引导");
            OpenRechange(1, GuideMgr.condition_type.GuideComplete);
		}
		else
		{
			int curStep = DataMgr.Instance.UserData.LessonStep;
			// A saved step with no table row is ignored, and no guide starts.
			if (!this.PlayerGuideTable.ContainsKey(curStep.ToString()))
			{
				Log.G("StartGuide 新手引导表中不包含服务器记录的引导步骤{0}，直接忽略,不引导", curStep);
                Log.W("StartGuide 新手引导表中不包含服务器记录的引导步骤{0}，直接忽略,不引导", curStep);
				return;
			}
			this.CurrentGuideID = curStep;
            // InForceGuild is false from step 410 upward, so progress at or beyond that point is
            // never resumed.
            if(!InForceGuild())
            {
                Log.DTag("guide", "StartGuide 当前的引导步骤{0}，不属于强制引导,不引导", curStep);
                return;
            }
			Log.G("StartGuide 继续新手引导,上次完成的步骤是:{0}", curStep);
            // A positive restart_id moves the resume point to another step. Empty or 0 keeps the
            // saved step. Example: saved 305 with restart_id 300 makes CurrentGuideID 300 and
            // opens the successor of 300. int.Parse throws if the cell is not numeric.
            string strRestartID = ConfigMgr.Instance.getTable("player_guide")[curStep.ToString()]["restart_id"];
            int restartID = 0;
            if(!string.IsNullOrEmpty(strRestartID))
            {
                restartID = int.Parse(strRestartID);
            }
            if(restartID>0)
            {
                Log.G("StartGuide 上次记录的步骤是:{0},RestartID:{1}", curStep, restartID);
                curStep = restartID;
                CurrentGuideID = curStep;
                ReadyGuideID = curStep;
            }
			Log.G("StartGuide 开始引导：{0}", curStep);
			// curStep is passed as a finished step, so the guide resumes at the row after it, not
			// at curStep itself.
			this.OpenRechange(curStep, GuideMgr.condition_type.GuideComplete);
		}
    }

    /// <summary>
    /// Handler for EventSysteam.StartGuide. Checking the switch here keeps hasStart false while
    /// guides are off, so a later event can still start them.
    /// </summary>
    void StartGuideFunc()
    {
        if (GuideMgr.ISOpenGuide)
        {
            this.StartGuide();
        }
    }

    /// <summary>
    /// Adds the id to the local GuideList once, then sends message 4009 even if the id was already
    /// listed. WaitEventCompleteFunc reads GuideList to avoid replaying a trigger guide.
    /// </summary>
    internal void SaveTriggerGuide(uint id)
    {
        if(!DataMgr.Instance.UserData.GuideList.Contains(id))
        {
            DataMgr.Instance.UserData.GuideList.Add(id);
        }
        c2s_save_trigger_request request = new c2s_save_trigger_request();
        request.id = id;
        byte[] pb = Serialize.GetProtocolBuffer<c2s_save_trigger_request>(request);
        Log.DTag("guide", "向服务器保存触发进度，ID：{0}", id);
        NetMgr.Instance.SendMessageToGameSvr(4009, pb, SaveTriggerGuideResp);
    }

    /// <summary>
    /// Only logs the result. A non-zero error_id leaves the local GuideList entry in place and is
    /// not retried.
    /// </summary>
    void SaveTriggerGuideResp(byte[] msg)
    {
        s2c_save_trigger_response response = Serialize.Gamelogic_Deserialize<s2c_save_trigger_response>(msg);
        if(response.error_id==0)
        {
            Log.G("SaveTriggerGuideResp 保存触发引导进度成功");
        }
        else
        {
            Log.G("SaveTriggerGuideResp 保存触发引导进度失败,错误码:{0}",response.error_id);
        }
    }

    /// <summary>
    ///  给相应的气泡扩大碰撞器
    /// </summary>
    /// <param name="trans"> 响应的气泡作为参数传进来 </param>
    internal void LargerCollider(Transform trans)
    {
        if (trans)
        {
            UISprite sprite = trans.GetComponent<UISprite>();
            if (sprite)
            {
                sprite.autoResizeBoxCollider = false;
            }
            BoxCollider boxcollider = trans.GetComponent<BoxCollider>();
            boxcollider.size *= 100f;
            UIWidget widge = trans.GetComponent<UIWidget>();
            widge.depth += 1;
        }
    }


    /// <summary>
    /// 恢复响应的气泡的碰撞器
    /// </summary>
    /// <param name="trans"> 响应的气泡作为参数传进来 </param>
    internal void SmallerCollider(Transform trans)
    {
        if (trans)
        {
            UISprite sprite = trans.GetComponent<UISprite>();
            if (sprite)
            {
                sprite.autoResizeBoxCollider = true;
            }
            BoxCollider boxcollider = trans.GetComponent<BoxCollider>();
            boxcollider.size /= 100f;
            UIWidget widge = trans.GetComponent<UIWidget>();
            widge.depth -= 1;
        }
    }

    /// <summary>
    /// 这个方法是用来判断特殊步骤的,这个步骤必需放在最前面
    /// </summary>
    /// <param name="openid">  当前的引导步骤</param>
    /// <returns></returns>
    private bool ProcGuideID(int openid)
    {
        if (GuideConstants.FreeGuideList.Contains(openid))
        {
            EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>((int)ECoreEventType.UI_FREEGUIDE, true));
        }
        return true;
    }

    /// <summary>
    /// 用来判断触发引导需要增加的一些限制
    /// </summary>
    /// <param name="triggerId"></param>
    /// <returns></returns>
    private bool ProcTrigger(string triggerId)
    {
        Log.DTag("guide", "判断触发引导条件:{0}", triggerId);
        switch (triggerId)
        {
            // Counts equipment on all heroes across EquipmentGroupInHeroBody, and any equipped
            // item declines the guide.
            case "trigger_3504_1011":
                    //判断是否已经穿戴了装备
                    int total = 0;
                    foreach (var kv in HeroMgr.Instance.EquipmentGroupInHeroBody.Values)
                    {
                        total += kv.Count;
                    }
                    if (total > 0)
                    {
                        Log.DTag("guide", "玩家已经穿戴了装备，不需要引导玩家去穿装备了");
                        return false;
                    }
                    return true;
            // Finds the current castle by CCastleGuid, then requires its magic CurrentNum to be at
            // least the magic_exp of 10055000 from the consumption table. It also requires card
            // 10055 to have card_State 3, and because of the break, only the first city that holds
            // the card is checked.
            case "trigger_2610_10002":
                int curCityIndex = DataMgr.Instance.CastlesInfo.FindIndex(item => item.GUID == DataMgr.CCastleGuid);
                if (curCityIndex == -1)
                {
                    Log.ETag("guide", "获取当前的城堡信息失败,不进行强制引导");
                    return false;
                }
                long currentMagic = DataMgr.Instance.CastlesInfo[curCityIndex].Res_magic.CurrentNum;
                int needMagic =int.Parse( ConfigMgr.Instance.getValue(10055000, "consumption", "magic_exp"));
                if (currentMagic < needMagic)
                {
                    Log.ETag("guide", "释放该法术:{0}的法力值:{1}不够,需要:{2},不进行强制引导", 10055000, currentMagic, needMagic);
                    return false;
                }
                bool have10056=false;
                foreach(Magicinfo info in DataMgr.Instance.Dic_City_MagicInfo.Values)
                {
                    if(info.Dic_UnLock_cards.ContainsKey(10055))
                    {
                        have10056 = info.Dic_UnLock_cards[10055].card_State == 3;
                        break;
                    }
                }
                if(!have10056)
                {
                    Log.ETag("guide", "没有10055这张魔法卡牌，不进行强制引导");
                }
                return have10056;
            // Same checks as the case above, using spell 10056000 and card 10056.
            case "trigger_2610_12001":
                  int curCityIndex1 = DataMgr.Instance.CastlesInfo.FindIndex(item => item.GUID == DataMgr.CCastleGuid);
                if (curCityIndex1 == -1)
                {
                    Log.ETag("guide", "获取当前的城堡信息失败,不进行强制引导");
                    return false;
                }
                long currentMagic1 = DataMgr.Instance.CastlesInfo[curCityIndex1].Res_magic.CurrentNum;
                int needMagic1 = int.Parse(ConfigMgr.Instance.getValue(10056000, "consumption", "magic_exp"));
                if (currentMagic1 < needMagic1)
                {
                    Log.ETag("guide", "释放该法术:{0}的法力值:{1}不够,需要:{2},不进行强制引导", 10056000, currentMagic1, needMagic1);
                    return false;
                }
                bool have10056_12001 = false;
                foreach (Magicinfo info in DataMgr.Instance.Dic_City_MagicInfo.Values)
                {
                    if (info.Dic_UnLock_cards.ContainsKey(10056))
                    {
                        have10056_12001 = info.Dic_UnLock_cards[10056].card_State == 3;
                        break;
                    }
                }
                if (!have10056_12001)
                {
                    Log.ETag("guide", "没有10056这张魔法卡牌，不进行强制引导");
                }
                return have10056_12001;
                //不属于联盟领土
            case "trigger_91601":
                // A LeagueCastle_State other than 1 declines the guide.
                if(DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueCastle_State!=1)
                {
                    //去更新触发的状态
                    SaveTriggerGuide(uint.Parse(ConfigMgr.Instance.getValue(1501u, "subGuide", "player_guide")));
                    Log.ETag("guide", "当前没有联盟城市或者联盟城市已经流亡，不进行强制引导");
                    return false;
                }
                //是否离的过近
                UserCastleInfo userCastleInfo=DataMgr.Instance.GetCurCastleInfo();
                if(userCastleInfo==null)
                {
                    SaveTriggerGuide(uint.Parse(ConfigMgr.Instance.getValue(1501u, "subGuide", "player_guide")));
                    Log.ETag("guide", "获取当前的城堡信息失败,不进行强制引导");
                    return false;
                }
                // Distance from the league castle to the player's current castle, as computed by
                // Two_Point_Target. A distance at or below m_Mass_Need_Target declines the guide.
                int distance=UnityEngineExtends.Two_Point_Target(DataMgr.Instance.LeagueData.UserLeagueInfo.Castle_PosX,DataMgr.Instance.LeagueData.UserLeagueInfo.Castle_PosY,userCastleInfo.PosX,userCastleInfo.PosY);
                if(distance<=KindomSceneMgr.Instance.m_Mass_Need_Target)
                {
                    SaveTriggerGuide(uint.Parse(ConfigMgr.Instance.getValue(1501u, "subGuide", "player_guide")));
                    Log.W("当前城市与联盟城市的距离小于{0}",KindomSceneMgr.Instance.m_Mass_Need_Target);
                    return false;
                }
                return true;
            


        }
        return true;
    }

    /// <summary>
    /// 用来判断响应的限制
    /// </summary>
    /// <param name="eventId"></param>
    /// <returns></returns>
    private bool ProcResp(string eventId)
    {
        return true;
    }

    /// <summary>
    /// 推荐任务的触发判断
    /// </summary>
    /// <param name="eventid"></param>
    /// <returns></returns>
    private bool ProcTaskClick(string eventid)
    {
        Log.DTag("guide", "判断推荐任务点击引导是否条件满足");
        if (!eventid.StartsWith(BuildCompleteType.TaskClick.ToString().ToLower()))
        {
            Log.DTag("guide", "不是推荐任务点击引导");
            return true;
        }
        int taskid = int.Parse(eventid.Split(new char[] { '_' })[1]);
        Log.DTag("guide", "引导的任务id为:{0}",taskid.ToString());
        switch (taskid)
        {
            //矿山和缔造
            case 1311:
            case 1360101:
                if (DataMgr.Instance.GetCityProgressBar(DataMgr.CCastleGuid, TimeQueueType.March) != null)
                {
                    Log.DTag("guide", "行军类型任务,已经有行军线,跳转推荐任务，但不进行强制引导");
                    UIMgr.Instance.GotoTask(BtnMap[taskid]);
                    return false;
                }

                if (taskid == 1311 && DataMgr.Instance.UserData.HeroPoint.CurrentNum < 150)
                {
                    Log.DTag("guide", "1级蛮锤部族 需要英雄150能量值,当前的能量值为:{0},能量值不足,不引导玩家,直接跳转推荐任务",
                        DataMgr.Instance.UserData.HeroPoint.CurrentNum);
                    UIMgr.Instance.GotoTask(BtnMap[taskid]);
                    return false;
                }
                break;
        }
        return true;
    }

    /// <summary>
    /// 接收所有组件的完成事件
    /// </summary>
    /// <param name="type"></param>
    /// <param name="idlist"></param>
    /// <returns></returns>
    private bool WaitEventCompleteFunc(BuildCompleteType type, params object[] idlist)
    {
        if (!GuideMgr.ISOpenGuide)
        {
            Log.DTag("guide", "玩家登录时，手动关闭了所有的引导");
            return false;
        }

        string eventid = string.Empty;
        Log.DTag("guide", "WaitEventCompleteFunc,type={0}", type);
        switch (type)
        {
            case BuildCompleteType.Trigger:
            case BuildCompleteType.Resp:
                List<string> templist = new List<string>();

                //原因是在响应的地方是跳过了IdPacketADD3506（建造升级响应），所以直接Raise了；
                if ((object)(idlist[0]) + "" != 3506 + "" && type != BuildCompleteType.Trigger)
                {
                    //把当前的等待完成引导步骤id引加进来
                    templist.Add(CurrentGuideID.ToString());
                }
                //和并列表
                for (int i = 0, listLength = idlist.Length; i < listLength; i++)
                {
                    templist.Add(idlist[i].ToString());
                }

                // Joins with '_' after the lowercased enum name, matching the event_id format that
                // InstLableData splits into EventGroup.
                eventid = type.ToString().ToLower()
                    + "_" + string.Join("_", templist.ToArray());
                break;
                
            // TaskClick ids are only the arguments joined after "taskclick_", with no step prefix.
            case BuildCompleteType.TaskClick:
                //获取参数里的值
                List<string> parastrList = new List<string>();
                for (int i = 0, listLength = idlist.Length; i < listLength; i++)
                {
                    parastrList.Add(idlist[i].ToString());
                }
                eventid = type.ToString().ToLower()
                    + "_" + string.Join("_", parastrList.ToArray());
                break;
        }

        if (EventGroup.ContainsKey(eventid))
        {
            Log.DTag("guide", "WaitEventCompleteFunc:eventid={0}", eventid);
            //首先判断是否触发过这个步骤了
            uint triggerid = uint.Parse(ConfigMgr.Instance.getValue(EventGroup[eventid], "subGuide", "player_guide"));
            // A trigger guide already in GuideList is not replayed while no guide is running. A
            // taskclick still navigates to its task through BtnMap.
            if (DataMgr.Instance.UserData.GuideList.Contains(triggerid) && !IsGuideing)
            {
                if (eventid.StartsWith("taskclick"))
                {
                    Log.DTag("guide", "点击的是带强制引导的推荐引导");
                    int t = int.Parse(eventid.Split(new char[] { '_' })[1]);
                    UIMgr.Instance.hasPos = false;
                    UIMgr.Instance.GotoTask(BtnMap[t]);
                }
                Log.DTag("guide", "该类型的触发式引导之前玩过，eventid={0},id={1}", eventid, triggerid);
                return false;
            }
            //处理点击任务的引导
            if(!ProcTaskClick(eventid))
            {
                Log.ETag("guide", "推荐引导要触发强制引导的条件不满足，不进行强制引导,保存当前的引导id:{0}", triggerid);
                UIMgr.Instance.hasPos = false;
                SaveTriggerGuide(triggerid);
                return false;
            }
            if (!ProcTrigger(eventid))
            {
                SaveTriggerGuide(triggerid);
                return false;
            }
            //点击推荐任务，队列触发，触发式引导扣掉5秒的限制
            if (eventid.StartsWith(BuildCompleteType.TaskClick.ToString().ToLower()) || eventid.StartsWith(BuildCompleteType.Trigger.ToString().ToLower()))
            {
                curTime = Mathf.RoundToInt(Time.time);
                SaveTriggerGuide(triggerid);
            }
            //其它引导不属于顺序编号中
            if (!eventid.StartsWith("trigger_"))
            {
                CompleteRechange(CurrentGuideID);
            }
            // Opens the matched step directly, without looking up a successor.
            OpenRechange(EventGroup[eventid], condition_type.WaitEventComplete);
            return true;
        }
        Log.DTag("guide", "不包含这个引导,eventid：{0}", eventid);
        return false;
    }

    /// <summary>
    /// Thin wrapper over string.Split with a single separator.
    /// </summary>
    public string[] SplitStr(string Str, char m_char)
    {
        string[] MyString = Str.Split(m_char);
        return MyString;
    }

    /// <summary>
    /// Caches the guide overlay objects by fixed child paths. It must run before OpenRechange,
    /// CurrentEventUIFunc or StopGuilde touch GuideRoot, GuideCityMask or btnUiSkip, and a missing
    /// child makes the .gameObject access throw.
    /// </summary>
    public void InstGuide()
    {
        GuideRoot = UIMgr.Instance.GuideRoot;
        Root = UIMgr.Instance.Root;
        GuideBlock = GuideRoot.FindChild("GuideBlock").gameObject;
        HighBox = GuideRoot.FindChild("HighBox").gameObject;
        GuideAnchorCard = GuideRoot.FindChild("GuideUseAnchorUI").gameObject;
        GuideCityMask = UIMgr.Instance.UIROOT.transform.FindChild("GuideCityMask").gameObject;
        btnUiSkip = GuideCityMask.transform.FindChild("SkipPanel/BtnSkip").gameObject;

    }
    /// <summary>
    /// Loads the "GuideDrama" prefab from "ui.ab" through a callback, parents it under UIROOT at
    /// unit scale and zero position, and caches its parts. The drama fields stay unset until the
    /// callback runs, so complete() is the signal that CloseGuideUI and the drama methods are
    /// usable.
    /// </summary>
    public void GuideDramaInstantiate(Complete complete)
    {
        AssetsMgr.Instance.GetAsset((List<GameObject> objs) =>
        {
            Transform CloneGo = objs[0].transform;
            CloneGo.parent = UIMgr.Instance.UIROOT.transform;
            CloneGo.localScale = Vector3.one;
            CloneGo.localPosition = Vector3.zero;

            //Mask  用以剧情的遮罩
            GuiideMask = CloneGo.FindChild("GuideDramaMask").gameObject;

            //Talk   弹出与NPC的对话
            GuideDramaTalk = CloneGo.FindChild("GuideDramaTalk").gameObject;
            GuideMagicCard = GuideDramaTalk.transform.Find("GuideMagicCard").gameObject;
            GuideDramaTalkLable = GuideDramaTalk.transform.FindChild("NpcGroup/Label").gameObject;
            NpcPic = GuideDramaTalk.transform.FindChild("NpcGroup/npc").gameObject;

            //启示语

            JuqingRoot = CloneGo.FindChild("Sprite_XinShouJuQing").gameObject;
            // The intro panel starts hidden, and only its label text is filled here.
            JuqingRoot.SetActive(false);
            UILabel text = JuqingRoot.transform.FindChild("Label").GetComponent<UILabel>();
            text.text = I18N.T("newplayer_guide_introduce2");

            //Pop    法术和攻击弹出框
            GuideDramaPOP = CloneGo.FindChild("GuideDramaPOP").gameObject;
            Btn_Item_attack_left = GuideDramaPOP.transform.FindChild("Btn_Item_attack_left").gameObject;
            Btn_Item_magic_right = GuideDramaPOP.transform.FindChild("Btn_Item_magic_right").gameObject;
            Left_lbl_Name = GuideDramaPOP.transform.FindChild("Btn_Item_attack_left/lbl_Name").GetComponent<UILabel>();
            Right_lbl_Name = GuideDramaPOP.transform.FindChild("Btn_Item_magic_right/lbl_Name").GetComponent<UILabel>();
            left_HighBox = GuideDramaPOP.transform.FindChild("Btn_Item_attack_left/HighBox").gameObject;
            right_HighBox = GuideDramaPOP.transform.FindChild("Btn_Item_magic_right/HighBox").gameObject;

            //Use   点击法术弹出框选项后使用魔法弹出框
            GuideUseMagicUI = CloneGo.FindChild("GuideUseMagicUI").gameObject;

            //hand    可以理解为手指
            GuideDramaHand = CloneGo.FindChild("GuideDramaHand").gameObject;
            RoadRoot_GuideDrama = CloneGo.FindChild("RoadRoot_GuideDrama");
            complete();
        }, "ui.ab", "GuideDrama");
    }

    /// <summary>
    /// Hides every drama panel, so GuideDramaInstantiate must have finished first.
    /// </summary>
    public void CloseGuideUI()
    {
        GuideUseMagicUI.SetActive(false);
        GuideDramaPOP.SetActive(false);
        GuideDramaHand.SetActive(false);
        GuideDramaTalk.SetActive(false);
        GuiideMask.SetActive(false);
    }

    /// <summary>
    /// 用来获取table表中每个新手引导的id和引导类型以及引导下一步骤的ID
    /// </summary>
    public void InstLableData()
    {
        GuideComplete_typeGroup.Clear();
        BuildComplete_typeGroup.Clear();

        string a = "0";
        string[] b = null;
        int n = 0;
        var dic = ConfigMgr.Instance.getTable("player_guide");
        var lables = dic.Keys.ToList<string>();
        lables.Sort((item1, item2) => { return int.Parse(item1).CompareTo(int.Parse(item2)); });
        string strKey;
        string strGuideNumGroup = string.Empty;
        // Starting at index 1 means the lowest row never gets a predecessor entry. EventGroup is
        // not cleared, and Dictionary.Add throws on a repeated key, so a second call, or one event
        // id shared by two rows, throws ArgumentException.
        for (int i = 1, listCount = lables.Count; i < listCount; i++)
        {
            strKey = lables[i];
            a = dic[strKey]["event_id"];
            string subGuide = dic[strKey]["subGuide"];
            if (a != "0" && !string.IsNullOrEmpty(a))
            {
                b = a.Split(new char[] { '|' });
                for (n = 0; n < b.Length; n++)
                {
                    EventGroup.Add(b[n], int.Parse(strKey));
                }
            }
            int prewGuide= int.Parse(lables[i - 1]);
            // Group start: the row is keyed 90000 plus its own id. Example: row 501 starting
            // subGuide "10" gives 90501 -> 501. Rows in group "1" never change strGuideNumGroup.
            if(strGuideNumGroup!=subGuide&&subGuide!="1")
            {
                strGuideNumGroup = subGuide;
                prewGuide=90000+int.Parse(strKey);
            }
              GuideComplete_typeGroup.Add(prewGuide, int.Parse(strKey));
        }
    }

    /// <summary>
    /// Invoked by name from CurrentEventUIFunc after a delay. If the guide was stopped during the
    /// wait, IsGuideing is false and nothing opens.
    /// </summary>
    private void DelayOpenRechange()
    {
        if (!GuideMgr.ISOpenGuide)
        {
            return;
        }
        if (IsGuideing == false)
        { return; }
		Log.W("DelayOpenRechange() CurrentGuideID=============================" + CurrentGuideID);
        OpenRechange(sometypeComplet_ID_temp, CompletedType_temp);
    }
    /// <summary>
    /// Marks the guide as running, sends UI input to the most-front camera, shows GuideRoot, sets
    /// both step ids and builds the step.
    /// </summary>
    public void RealOpenRechange(int step)
    {
        IsGuideing = true;
        UIMgr.Instance.SetUIEventSystem(EventCamera.MostFrontUICamera);
        GuideRoot.gameObject.SetActive(true);
        CurrentGuideID = step;
        ReadyGuideID = step;
        OpenGuide(CurrentGuideID);
    }

    /// <summary>
    ///  引导数据表的数值在跳 CompleteID是当前数值
    /// </summary>
    /// <param name="sometypeComplet_ID">  当前步骤  </param>
    /// <param name="CompletedType">  引导类型 </param>
    public void OpenRechange(int sometypeComplet_ID, condition_type CompletedType)
    {
        if (!GuideMgr.ISOpenGuide)
        {
            return;
        }
        if (CompletedType == condition_type.GuideComplete)
        {
            if (GuideComplete_typeGroup.ContainsKey(sometypeComplet_ID))
            {
                Log.G("OpenRechange.GuideComplete,步骤:{0}", GuideComplete_typeGroup[sometypeComplet_ID]);
                Log.W("OpenRechange.GuideComplete,步骤:{0}", GuideComplete_typeGroup[sometypeComplet_ID]);
                RealOpenRechange(GuideComplete_typeGroup[sometypeComplet_ID]);
            }
            else
            {
                Log.G("OpenRechange.GuideComplete不存在");
                IsGuideing = false;
                GuideRoot.gameObject.SetActive(false);
                UIMgr.Instance.SetUIEventSystem(EventCamera.MainUICamera);
                Log.W("OpenRechange EventCamera.MainUICamera true");
                Log.W("OpenRechange CompletedID 不在配置表中" + sometypeComplet_ID);

                if (sometypeComplet_ID == 310)
                {
                    //如果引导关闭，则把引导开关打开
                    EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>((int)ECoreEventType.UI_PLAYERCONTROLBAN, true));
                }
                curTime = 0;
                timeLimit = 0;
                useTime = 0;
            }
        }
        else if (CompletedType == condition_type.WaitEventComplete)
        {
            Log.G("OpenRechange.WaitEventComplete,步骤:{0}", sometypeComplet_ID);
            Log.W("OpenRechange.WaitEventComplete,步骤:{0}", sometypeComplet_ID);
            RealOpenRechange(sometypeComplet_ID);
        }

        // Runs after either branch, so UI_PLAYERCONTROLBAN with false is dispatched only when a
        // step is now open.
        if (IsGuideing)
        {
            EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>((int)ECoreEventType.UI_PLAYERCONTROLBAN, false));
        }
    }
	/// <summary>
	/// True only while CurrentGuideID is below 410. StartGuide, Update and StopGuilde use it to
	/// separate the forced range from later steps.
	/// </summary>
	public bool InForceGuild()
	{
		int endGuide = 410;
		if(CurrentGuideID >= endGuide)
		{
			return false;
		}
		return true;
	}

    /// <summary>
    /// 这里执行引导的时候,对应的引导ID的时间没有错过 所以跳转到下一个  引导  CompleteID是当前数值 ,
    /// 玩家点击的时候需要AddGuideDramaFunc 去掉那个手指,抛事件OpenRechange
    /// </summary>
    /// <param name="CompleteID"> 当前步骤</param>
    public void CompleteRechange(int CompleteID)
    {
        EventSysteam.RaiseEnableMainBtn(true);
        if (!GuideMgr.ISOpenGuide)
        {
            return;
        }
        Log.W("CompleteRechange:" + CompleteID);

        if (ConfigMgr.Instance.getTable("player_guide").ContainsKey(CompleteID.ToString()))
        {
            int openrechange = int.Parse(ConfigMgr.Instance.getTable("player_guide")[CompleteID.ToString()]["click_type"]);
            guider = BaseGuider.Create(openrechange);
            guider.CompleteGuide();
            GuideRoot.gameObject.SetActive(false);
            Send_SaveGuideStep_Request(CompleteID);
        }
        else
        {
            Log.G("CompleteRecharge 不包含引导步骤:{0}", CompleteID);
            curTime = 0;
            timeLimit = 0;
            useTime = 0;
        }
    }

    /// <summary>
    /// 判断引导类型
    /// </summary>
    /// <param name="OpenID">  当前步骤数</param>
    private void OpenGuide(int OpenID)
    {
        if (!GuideMgr.ISOpenGuide)
        {
            return;
        }
        //处理特殊引导定制的一些方法
        ProcGuideID(OpenID);

        // Restarts the idle timer that JudgeShowSkip uses.
        CurrentGuideTime = System.DateTime.Now.Ticks;
        Log.G("OpenGuide CurrentGuideTime={0}", CurrentGuideTime);
        Log.W("GuideMgr OpenGuide ID={0},Commend TaskID={1}", OpenID, DataMgr.Instance.TaskMgr.GetFirstTask());
        //引导执行到2116步骤时要关闭卡牌升级的窗口，否则引导会被覆盖在引导上的窗口挡住
        if (CurrentGuideID == 2116)
        {
            UIMgr.Instance.Close(EUIPage.UI_CardsUpGrade);
        }
        // If the player is already in the city scene, 1402 is skipped: CurrentGuideID becomes 1403
        // and OpenGuide recurses with it.
        if (CurrentGuideID == 1402)
        {
            if (SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_City)
            {
                Log.W("现在在城内跳过回城引导");
                Log.G("现在在城内跳过回城引导");
                //1402 =>已经在城堡了,无须回城,继续下一步
                CurrentGuideID = 1403;
                OpenGuide(CurrentGuideID);
                return;
            }
            Log.W("现在在王国,按正常流程走");
            Log.G("现在在王国,按正常流程走");
        }
        // Steps 305 to 333 need a building progress bar in the current castle. Without one the
        // guide stops without being treated as a skip.
        if (CurrentGuideID >= 305 && CurrentGuideID <= 333)
        {
            UserCastleInfo curCastle = DataMgr.Instance.GetCurCastleInfo();
            mProgressBar curConstructMBar = DataMgr.Instance.GetCityProgressBar(DataMgr.CCastleGuid, TimeQueueType.Building);
            if (!curConstructMBar)
            {
                //没有正在升级的城堡则引导终止
                Log.W("当前没有正在建造的建筑，强制引导结束");
                StopGuilde(false);
                return;
            }
        }
        // The indexer throws if OpenID has no row, so callers must pass a known step.
        Log.G("OpenGuide 开始引导:{0}", ConfigMgr.Instance.getTable("player_guide")[OpenID.ToString()]["camera_lens"]);
        int type = int.Parse(ConfigMgr.Instance.getTable("player_guide")[OpenID.ToString()]["click_type"]);
        // A subGuide of "10" sets a 30-second limit. Update enforces it only once curTime has been
        // set as well.
        if (ConfigMgr.Instance.getTable("player_guide")[OpenID.ToString()]["subGuide"] == "10")
        {
            timeLimit = 30;
        }
        guider = BaseGuider.Create(type);
        // Any click_type other than 1 unlocks LandGuider, and main buttons stay enabled unless the
        // type is 7.
        if(type!=1)
        {
            LandGuider.Instance.UnLock();
        }
        EventSysteam.RaiseEnableMainBtn(type != 7);
        if (guider != null)
        {
            // stageName is optional here and only feeds the analytics start-level call, so a
            // missing column is logged and the step still starts.
            var table = ConfigMgr.Instance.getLine(OpenID, "player_guide");
            if (table.ContainsKey("stageName"))
            {
                string stageName = ConfigMgr.Instance.getTable("player_guide")[OpenID.ToString()]["stageName"];
                UmengGameAnalysis.StartLevel(stageName);
            }
            else
            {
                Log.ETag("config","player_guide不包含stageName字段");
            }
            guider.StartGuide();
        }
    }

    /// <summary>
    /// 引导UI上的响应 ob是引导UI上的响应，点击响应调用的方法
    /// 引导服务器保存点击响应步骤id，可能为重复
    /// </summary>
    /// <param name="ob"></param>
    internal void CurrentEventUIFunc(GameObject ob)
    {
        if (!GuideMgr.ISOpenGuide)
        {
            return;
        }
        CurrentGuideTime = System.DateTime.Now.Ticks;
        Log.G("CurrentEventUIFunc 引导UI响应事件：{0}", CurrentGuideTime);
        //这里需要根据情况判读是否需要执行下一步，如果下一步的引导需要建造等有对应的建造时无须执行下一中引导，玩家点击查看需要执行

        CompleteRechange(CurrentGuideID);

        // Nothing more happens if the guide had already ended before the click.
        if (IsGuideing == false)
        { return; }

		Log.W("CurrentEventUIFunc() CurrentGuideID=============================" + CurrentGuideID);
        // Stored for DelayOpenRechange, since Invoke cannot carry arguments.
        sometypeComplet_ID_temp = CurrentGuideID;
        CompletedType_temp = condition_type.GuideComplete;


        int t = 0;

        if (GuideComplete_typeGroup.ContainsKey(CurrentGuideID))
        {
            int key = GuideComplete_typeGroup[CurrentGuideID];
            string value = ConfigMgr.Instance.getTable("player_guide")[key.ToString()]["event_id"];
            if (value != "0" && !String.IsNullOrEmpty(value))
            {
                Log.G("CurrentEventUIFunc 下一步是触发式的，等待建筑完成消息");
                IsGuideing = true;
                UIMgr.Instance.SetUIEventSystem(EventCamera.MostFrontUICamera);
                GuideRoot.gameObject.SetActive(true);
                LandGuider.Instance.Lock();
                //下一步准备引导的步骤为key对应的步骤
                ReadyGuideID = key;
                return;
            }

            if (key == 1403)
            {
                t = 2;
            }
        }
        // t is 2 only when the next step is 1403, and 0 otherwise.
        if (t > 0)
        {
            IsGuideing = true;
            Log.G("CurrentEventUIFunc 设置摄像机:MostFrontUICamera,延时{0}秒，开启下一步引导", t);
            UIMgr.Instance.SetUIEventSystem(EventCamera.MostFrontUICamera);
            GuideCityMask.SetActive(true);
            Invoke("DelayOpenRechange", t);
        }
        else
        {
            Log.G("CurrentEventUIFunc 开启下一步引导");
            OpenRechange(CurrentGuideID, condition_type.GuideComplete);
        }
    }

    /// <summary>
    /// 设置响应了用户点击事件的摄像机为MostFrontCamera
    /// </summary>
    private void SetUICamera()
    {
        UIMgr.Instance.SetUIEventSystem(EventCamera.MostFrontUICamera);
    }

    /// <summary>
    /// 无条件无限时长强制结束新手引导
    /// </summary>
    private bool JudgeStopGuide(bool uiCamera)
    {
        if (uiCamera)
        {
            //判读UI摄像机是否响应了点击事件
            if (cam1 == null)
            {
                cam1 = UIMgr.Instance.uiCamera.GetComponent<UICamera>();
            }
            if (btnUiSkip && btnUiSkip.gameObject.activeSelf)
            {
                if (cam1 == null || !cam1.enabled)
                {
                    if (UIMgr.Instance.GetPage(EUIPage.UI_skip_POP) == null && GuideMgr.Instance.IsGuideing)
                    {
                        Log.W("无条件强制结束新手引导,当前需要的是ui摄像机");
                        StopGuilde(true);
                        return true;
                    }
                }
            }
        }
        else
        {
            if (cam2 == null)
            {
                cam2 = UIMgr.Instance.uiMostFrontCamera.GetComponent<UICamera>();
            }
            if (UIMgr.Instance.BtnMostCameraSkip && UIMgr.Instance.BtnMostCameraSkip.gameObject.activeSelf)
            {
                if (cam2 == null || !cam2.enabled)
                {
                    if (UIMgr.Instance.GetPage(EUIPage.UI_skip_POP) == null && GuideMgr.Instance.IsGuideing)
                    {
                        Log.W("无条件强制结束新手引导,当前需要的是uiMost摄像机");
                        StopGuilde(true);
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 决定是否显示skip按钮
    /// </summary>
    /// <param name="uiCamera"></param>
    private void JudgeShowSkip(bool uiCamera)
    {
        // Ticks divided by 10,000,000 gives whole seconds, truncated. Example: 5.9 s of idle gives
        // 5, which is not above the default 5, so no button shows until 6 s.
        dtime = (System.DateTime.Now.Ticks - CurrentGuideTime) / 10000000L;
        if (dtime > MaxCurrentGuideTime && CurrentGuideTime > 0)
        {
            if (uiCamera == false)
            {
                if (UIMgr.Instance.BtnMostCameraSkip && !UIMgr.Instance.BtnMostCameraSkip.gameObject.activeSelf)
                {
                    UIMgr.Instance.BtnMostCameraSkip.parent.gameObject.SetActive(true);
                    UIMgr.Instance.BtnMostCameraSkip.gameObject.SetActive(true);
                    UIMgr.Instance.BtnMostCameraSkip.FindChild("Text").GetComponent<UILabel>().text = I18N.T("player_guide_tips_3") + ">>";
                }
                UIEventListener.Get(UIMgr.Instance.BtnMostCameraSkip.gameObject).onClick = SureSkip;
                if (btnUiSkip && btnUiSkip.activeSelf)
                {
                    btnUiSkip.SetActive(false);
                }
                UIEventListener.Get(btnUiSkip).onClick = null;
            }
            else
            {
                if (UIMgr.Instance.BtnMostCameraSkip && UIMgr.Instance.BtnMostCameraSkip.gameObject.activeSelf)
                {
                    UIMgr.Instance.BtnMostCameraSkip.gameObject.SetActive(false);
                }
                UIEventListener.Get(UIMgr.Instance.BtnMostCameraSkip.gameObject).onClick = null;
                if (btnUiSkip && btnUiSkip.activeSelf == false)
                {
                    btnUiSkip.SetActive(true);
                    btnUiSkip.transform.FindChild("Text").GetComponent<UILabel>().text = I18N.T("player_guide_tips_3") + ">>";
                }
                UIEventListener.Get(btnUiSkip).onClick = SureSkip;

            }
            if (UIMgr.Instance.uiExtendCamera.gameObject.activeSelf == false)
            {
                UIMgr.Instance.uiExtendCamera.gameObject.SetActive(true);
            }
        }
        else
        {
            if (UIMgr.Instance.BtnMostCameraSkip && UIMgr.Instance.BtnMostCameraSkip.gameObject.activeSelf)
            {
                UIMgr.Instance.BtnMostCameraSkip.gameObject.SetActive(false);
            }
            if (btnUiSkip && btnUiSkip.activeSelf)
            {
                btnUiSkip.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Per frame, in order: it waits for a logged-in user, enforces the time limit, sets the extend
    /// camera's visibility, then handles the skip button and the forced stop for the current row.
    /// </summary>
    void Update()
    {
        if (DataMgr.Instance.UserData.UserID == 0)
        { return; }

        if (curTime > 0 && timeLimit > 0)
        {
            useTime = Mathf.RoundToInt(Time.time - curTime);
            if (useTime > timeLimit)
            {
                //强制结束
                StopGuilde(false);
                curTime = 0;
                timeLimit = 0;
                useTime = 0;
                return;
            }
        }

        if (HideExtendCamera)
        {
            if (UIMgr.Instance.uiExtendCamera.gameObject.activeSelf)
            {
                UIMgr.Instance.uiExtendCamera.gameObject.SetActive(false);
            }
        }
        else
        {
            // && binds tighter than ||, so this is (logged in and past the forced range) or guides
            // switched off.
            if (DataMgr.Instance.UserData.UserID > 0 && (!InForceGuild()) || !GuideMgr.ISOpenGuide)
            {
                if (UIMgr.Instance.uiExtendCamera.gameObject.activeSelf == false)
                {
                    UIMgr.Instance.uiExtendCamera.gameObject.SetActive(true);
                }
            }
        }

        var table = ConfigMgr.Instance.getTable("player_guide");
        // Steps with no row, including 0, skip the skip-button handling.
        if (table == null || !table.ContainsKey(CurrentGuideID.ToString()))
        { return; }

        clickType = int.Parse(table[CurrentGuideID.ToString()]["click_type"]);

        // The UI camera applies for click_type 1 or for steps in GuideConstants.Skips, and the
        // most-front camera applies otherwise.
        bool uiCamera = clickType == 1 || GuideConstants.Skips.Contains(CurrentGuideID);
        JudgeShowSkip(uiCamera);

        if (JudgeStopGuide(uiCamera)) { }

    }
    /// <summary>
    /// Click handler on the visible skip button. It only opens the confirmation popup.
    /// </summary>
    void SureSkip(GameObject go)
    {
        UIMgr.Instance.Open(EUIPage.UI_skip_POP, null);
    }
    /// <summary>
    ///  当玩家停留时间超过设定的时间的时候 取消引导，跳过这一步引导
    /// </summary>
    public void ClickSkip()
    {
        Log.W("Update() Current Guide Time OverTime !!! ");
        CurrentGuideTime = 0;
        StopGuilde(true);
    }

    /// <summary>
    /// Main buttons are re-enabled even when no guide is running. Otherwise it completes and saves
    /// the current step, closes the skip popup and restores the main UI camera with the overlays
    /// hidden. A skip inside the forced range also saves step 410, so StartGuide does not resume
    /// forced steps once that step is recorded.
    /// </summary>
    public void StopGuilde(bool isSkip = false)
    {
        EventSysteam.RaiseEnableMainBtn(true);
        if (IsGuideing == false)
        {
            return;
        }
        CompleteRechange(CurrentGuideID);
        if (UIMgr.Instance.GetPage(EUIPage.UI_skip_POP) != null)
        {
            UIMgr.Instance.Close(EUIPage.UI_skip_POP);
        }
        Log.W("StopGuilde（）EventCamera.MainUICamera true");
        IsGuideing = false;
        IsMaskCenter = true;
        UIMgr.Instance.hasPos = false;
        GuideCityMask.SetActive(false);
        GuideRoot.gameObject.SetActive(false);
        UIMgr.Instance.SetUIEventSystem(EventCamera.MainUICamera);
        if (isSkip && InForceGuild())
        {
			CurrentGuideID = 410;
			Send_SaveGuideStep_Request(CurrentGuideID);
        }
    }

    /// <summary>
    /// Builds the save request and sends it as message 4001 with no response handler, but only when
    /// StepID differs from the last one sent. The stageName lookup uses the indexer, so StepID must
    /// be a row that has that column.
    /// </summary>
    public void  Send_SaveGuideStep_Request(int StepID)
    {
        byte[] pb = null;
        c2s_save_currentguide_request request = new c2s_save_currentguide_request();
        request.currentcompleteid = (uint)StepID;
        pb = Serialize.GetProtocolBuffer<c2s_save_currentguide_request>(request);
        if (_stepID != StepID)
        {
            _stepID = StepID;
            string strName=ConfigMgr.Instance.getTable("player_guide")[StepID.ToString()]["stageName"];
            UmengGameAnalysis.FinishLevel(strName);
            UmengGameAnalysis.CustomEvent.SendNewBieGuideStep(StepID);
            NetMgr.Instance.SendMessageToGameSvr(4001, pb, null);
            Log.W("发消息 Save StepID=============================" + StepID);
            Log.G("发消息 Save StepID=============================" + StepID);
        }
    }

    /// <summary>
    /// 响应剧情中的Talk触发
    /// </summary>
    /// <param name="openID"></param>
    public void StartGuideDrama_NPCTalk(int openID)
    {
        GuideRoot.gameObject.SetActive(true);
        GuideDramaTalk.SetActive(true);
        SetUICamera();
        GuideTalkCollider = GuideDramaTalk.transform.Find("collider").gameObject;
        if (GuideTalkCollider != null)//GuideTalk上的碰撞器为监听点击的地方
        {
            AddGuideDramaTalkEvent(GuideTalkCollider);
        }
        GuideDramaMgr.Instance.NpcPicChange(openID);//向GuideDramaMgr 发出请求引导WindowNPC会话
        GuideDramaMgr.Instance.ShowNpcTalkInfo(openID);//NPC会话
    }

    /// <summary>
    /// 为NPC会话增加监听事件
    /// </summary>
    /// <param name="CurrentClic"></param>
    private void AddGuideDramaTalkEvent(GameObject CurrentClic)
    {
        UIEventListener.Get(CurrentClic).onClick += GuideDramaNPCTalkFunc;
    }


    /// <summary>
    /// 对话监听事件
    /// </summary>
    /// <param name="ob"></param>
    private void GuideDramaNPCTalkFunc(GameObject ob)
    {
        UIEventListener.Get(ob).onClick -= GuideDramaNPCTalkFunc;
        UIMgr.Instance.SetUIEventSystem(EventCamera.MainUICamera);
        Log.W("GuideDramaNPCTalkFunc() EventCamera.MainUICamera true");
        GuideRoot.gameObject.SetActive(false);
        GuideDramaTalk.SetActive(false);
        EventSysteam.Raise_GuideDramaStep(GuideDramaMgr.GuideDramaStep);
    }



    /// <summary>
    /// 响应攻击法术面板
    /// </summary>
    /// <param name="openID"></param>
    public void OpenGuideDramaPOP(int openID, GameObject someItem)
    {
        Log.W("velnetro OpenGuideDramaPOP openID 正式弹出攻击法术面版");
        GuideRoot.gameObject.SetActive(true);
        GuideDramaPOP.SetActive(true);
        UIMgr.Instance.SetUIEventSystem(EventCamera.MostFrontUICamera);
        //增加监听事件
        if (someItem != null)//bui监听点击的地方
        {
            AddGuideDramaPOPEvent(someItem);
        }
        else
        {
            Log.W("velnetro OpenGuideDramaPOP GameObject null" + openID);
        }
    }

    /// <summary>
    /// 为攻击和法术面板添加点击使弹出框消失的方法
    /// </summary>
    /// <param name="CurrentClic"></param>
    private void AddGuideDramaPOPEvent(GameObject CurrentClic)
    {
        var BoxClick = CurrentClic.GetComponent<BoxCollider>();
        if (BoxClick)
        {
            BoxClick.size = new Vector3(BoxClick.size.x * 100, BoxClick.size.y * 100, 0);
            Log.W("velnetro 弹出框BoxClick" + BoxClick.size);
        }

        Log.W("velnetro AddGuideDramaPOPEvent()为弹出框增加按钮监听onClick");
        UIEventListener.Get(CurrentClic).onClick += GuideDramaFunc;
    }

    /// <summary>
    /// 在正常游戏中，点选择法术卡或是左方攻击按钮时，它们的碰撞器都是可用的 
    /// 而这里为了实现在新手引导中“仅点击选择法术卡可以打开下一个面板而不做出其它反应”
    /// 则人为关闭了碰撞器，同时通过给相应两个按钮添加响应，使点击它们即可进入下一剧情
    /// 选择完成后 可能是对话，点击NPC后的反后都是响应这个方法
    /// </summary>
    /// <param name="ob"></param>
    private void GuideDramaFunc(GameObject ob)
    {
        var BoxClick = ob.GetComponent<BoxCollider>();
        if (BoxClick)
        {
            BoxClick.size = new Vector3(BoxClick.size.x / 100, BoxClick.size.y / 100, 0);
        }
        UIEventListener.Get(ob).onClick -= GuideDramaFunc;//关闭监听
        UIMgr.Instance.SetUIEventSystem(EventCamera.MainUICamera);
        Log.W("GuideDramaFunc() EventCamera.MainUICamera true");
        GuideRoot.gameObject.SetActive(false);
        GuideDramaPOP.SetActive(false);
        Log.W("velnetro 关闭法术和攻击弹出框" + ob.name);
        EventSysteam.Raise_GuideDramaStep(GuideDramaMgr.GuideDramaStep);
    }


    #endregion
}
