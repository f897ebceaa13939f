/*
 * Runs the main HUD: the top bar with player and castle data, five bottom navigation buttons, a
 * drop-down list of timed progress bars, a two-line chat ticker, a task hint, and a full-screen
 * cloud mask shown around scene changes. Open asks for the "MainMenuUI" asset, and fillContent
 * calls InitFields first, because every later handler reads the widgets it caches. Most updates
 * arrive as numbered EventMgr events and static EventSysteam delegates, which addEventListener
 * subscribes and removeEventListener unsubscribes in pairs. The bottom buttons share CurShowBtn,
 * five pressed flags and btn_Record, which together decide which button is raised and which scene
 * or panel is open. Active time queues become mProgressBar items under ProgressGrid, and
 * Dic_Progress records which queue types are busy so the idle bubbles on city buildings can be
 * shown or hidden.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using DG.Tweening;
using LitJson;
using proto.new_message;
using Random = UnityEngine.Random;
using FGetTableValue = UnityEngine.FGetTableValue;

public class UIMainMenu : UIBase
{
    /// <summary>
    /// Seconds the cloud mask stays up when it opens itself. Several other delays are derived from
    /// it: OnOpenCloudMask closes the mask after 1 s (2 − 1), ChangMap_Event runs OnChangeMap after
    /// 1 s, and Enter_Game_Show runs Enter_Show_Fun after 1.5 s.
    /// </summary>
    public const float notifyViewTime = 2f;

    /// <summary>
    /// Passed to mProgressBar.CreatMainUITimeBar as the length of every bar this menu creates.
    /// </summary>
    private const int BarMaxLength = 240;   // 8小时的进度条长度
    /// <summary>
    /// Passed to mDropDownPanel.InitFields in InitFields.
    /// </summary>
    private const int BarMaxHeight = 46;    // 下拉菜单显示多少个进度条时，停止下拉
    /// <summary>
    /// BtnMoveDown adds this to a button's local y when pressing and subtracts it when releasing.
    /// The move is relative to the current position, so every press needs one matching release or
    /// the button drifts by 5 each time.
    /// </summary>
    private const int BottomBtnMove = 5;    // 底部按钮 按下 弹起的位置偏移

    /// <summary>
    /// Asset name requested from the "ui.ab" bundle in Open.
    /// </summary>
    private readonly string UIAssetName = "MainMenuUI";

    private GameObject Top;
    private GameObject Bottom;
    private UIPanel Bottom_Panel;
    private GameObject HidePartail;

    private UISprite UITopBg;
    private UISprite m_Alarm_Spr;
    private GameObject m_Alarm_Go;
    private GameObject m_btn_WorldBoss;
    private UILabel lblWorldBoss;
    private GameObject m_Alarm_Bg;
    private UIButton Btn_LeagueHelp;
    private UIButton Btn_OnLine;
    internal UIButton Btn_OnLine2;
    private UIButton LimitActiveBtn;
    private UIButton new_getHero; //主界面新增的挑选英雄按钮
    private UIButton btnLiveNess;
    private UIButton btnLiveNess2;
    private Transform BtnAddAlliance;
    private UILabel LblAddAlliance;
    private UILabel onLine_Time;
    private UILabel onLine_Time2;
    private UIButton Btn_ToMapUI;
    private UIButton Btn_Alliance;
    private UIButton Btn_Mail;
    private UIButton Btn_More;
    private UIButton btn_Record;//记录当前打开按钮.
    internal UIButton Btn_Mission;

    private UILabel Btn_Map_Lable;
    private UILabel Btn_Alliance_Lable;
    private UILabel Btn_More_Lable;
    private UILabel Btn_Mail_Lable;
    private UILabel Btn_Mission_Lable;

    private RedPotCount _redPotMore;
    private RedPotCount _redPotTask;
    private RedPotCount _redPotMail;
    private RedPotCount _redPotAlliance;

    private GameObject m_Alliance_Btn_State;
    private Transform RedPot;//联盟红点。
    private Transform FX_UIAlliance;//联盟特效UI

    private GameObject HeadBase_User;
    private GameObject HeadBase_City;
    private UISprite Race_Pic;
    private UILabel Res_Wood;
    private UILabel Res_Stone;
    private UILabel Res_Iron;
    private UILabel Res_Food;
    private UILabel Res_Sliver;
    private GameObject BuffView;

    private GameObject m_Task_Go;               // 任务
    private GameObject m_Task_Cont_Go;          // 任务内容
    private UIButton m_Task_Btn;                // 任务按钮
    private UILabel m_Task_Cont;                // 任务内容
    private GameObject m_Task_Guide_Hand;       // 任务引导手指
    private bool Guide_Hand_Show = false;       // 手指显示状态
    private bool m_Reward_Type = false;
    private GameObject m_Task_Icon1, m_Task_Icon2;

    private GameObject m_Guid_Hand;
    private ChatLabel ChartCont01;
    private ChatLabel ChartCont02;
    private ChatLabel ChartCont03;
    private ChatLabel ChartCont04;
    private Transform face;
    private Dictionary<UILabel, Vector3> chartDict;
    private Dictionary<Transform, Vector3> chartType;

    private GameObject ProgressBarItem;
    private UIGrid ProgressGrid;
    private GameObject ProgressPanel;
    private UIPanel scrollView;
    private UIButton ProgressBtn;
    private mDropDownPanel TimebarPanel;

    /// <summary>
    /// Busy state per queue type: Add_GridBuildTips stores 1 when a bar of that type is added and 0
    /// when it closes or finishes. Only Develop, Troop, Trap, UnlockLand and Equip are ever
    /// written. A missing key counts as idle in Check_ProgressBar and Check_Unlock_Land.
    /// </summary>
    private Dictionary<TimeQueueType, int> Dic_Progress = new Dictionary<TimeQueueType, int>();
    /// <summary>
    /// Land id that currently carries the "Land_Fx" effect. 0 means no land has it, and every add
    /// or remove call is skipped for 0.
    /// </summary>
    private int m_Guid_UnlockLand_id;

    private Transform UIFX_Power;
    private Transform UIFX_Popu;
    private TweenScale UIFX_PowerText;

    private Transform m_Magicbar_spr;
    private Transform m_Magicbra_Top;
    private Transform npcTalk;
    /// <summary>
    /// Last magic fill ratio (current / storage). UpdateMagicView compares it with the new values
    /// to notice the moment the store becomes full.
    /// </summary>
    float propotion = 0.0f;

    private UISprite m_Spr_btn_PayActiv;
    private GameObject m_btn_PayActiv_FX;
    private UILabel m_Lbl_PayActiv;

    private int CurShowBtn; // 0-nothing 1-Alli 2-More 3-Email 4-Task
    private bool BtnMapPressed;
    private bool BtnMorePressed;
    private bool BtnAlliPressed;
    private bool BtnMailPressed;
    private bool BtnMisoPressed;

    private Transform MaskTransform;
    private Transform m_Cloud1;
    /// <summary>
    /// Keys of the "loadingkey" table. InitTip picks one at random as the mask tip.
    /// </summary>
    private List<string> TipKeys;

    private Transform m_Cloud2;
    private UILabel m_lblCoundTip;

    /// <summary>
    /// True while the cloud mask is up. It makes On_Open_CloudMask and On_Close_CloudMask each run
    /// once per cycle, so screen blocking is not stacked or freed twice.
    /// </summary>
    private bool isMasking;

    /// <summary>
    /// Target coordinates handed to SceneMgr when ChangeScence switches to the kingdom scene. Set
    /// from the current castle in Btn_ChangeMap, or from the event payload in OnChangeMap_Link.
    /// </summary>
    public Vctor2 vec_tiaozhuan;
    private Transform kingDonFalg;
    private Transform allianFalg;

    private UISprite spr_Head;

    private bool isShow_MagicDebuff = false;

    private bool m_page_opened = false;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null before this page wakes and after it is
    /// destroyed.
    /// </summary>
    public static UIMainMenu Instance;

    /// <summary>
    /// Last first-purchase state received on event 510. Btn_btn_PayActiv reads it when the button
    /// is clicked.
    /// </summary>
    public int Btn_PayActiv_State;

    /// <summary>
    /// Seconds accumulated by Update toward the next one-second tick of the world boss countdown.
    /// </summary>
    private float _durBoss;
    /// <summary>
    /// Set once Update has raised the bar scroll view above the visible kingdom page. It is cleared
    /// whenever that page is hidden, so the depth is applied again the next time the page shows.
    /// </summary>
    private bool hasRetSetDepth;

    /// <summary>
    /// Snapshot of VIPTime used by OnVipTimeChanged. -1 means no change has been seen yet.
    /// </summary>
    private long time = -1;
    /// <summary>
    /// Id of the repeating timer started in RefreshAccountView. -1 means none; OnDestroy clears it.
    /// </summary>
    private int timeidHp = -1;

    /// <summary>
    /// Registers its listeners in Awake, before the page asset is loaded. 360 and 394 are removed
    /// in removeEventListener; 701 removes itself in Check_RebuildBarPanel after the first rebuild.
    /// </summary>
    protected void Awake()
    {
        Instance = this;
        // The mask lives under the UI root rather than in this page's asset, so it can be looked
        // up before the asset exists.
        InitCloudMask();

        EventMgr.Instance.AddEventListener<bool>(360, OpenCloudMask);
        EventMgr.Instance.AddEventListener<bool>(394, CorEvent_CloseMask);

        EventMgr.Instance.AddEventListener<int>(701, OnCityLoadDone2);
    }

    /// <summary>
    /// Stops the per-second HP timer before the object goes away, so its callback never runs on
    /// destroyed widgets.
    /// </summary>
    protected void OnDestroy()
    {
        base.OnDestroy();

        TimerUtil.ClearTimer(timeidHp);
        DOTween.Pause(this);

        Instance = null;
    }

    #region UIBase

    /// <summary>
    /// Left empty, so a back action does nothing while the main menu is the current page.
    /// </summary>
    public override void ClickReturnBack()
    {

    }

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);

        // onLoadRes belongs to the base class and receives the loaded "MainMenuUI" asset.
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }

    /// <summary>
    /// Every registration here has a matching removal in removeEventListener. A handler added
    /// without its removal keeps receiving events, and the static EventSysteam delegates keep this
    /// page referenced after it closes.
    /// </summary>
    protected override void addEventListener()
    {
        base.addEventListener();

        EventMgr.Instance.AddEventListener<bool>(253, OnRefresh_RedPot);
        EventMgr.Instance.AddEventListener<int>(4, OnRefresh_MainMenu);

        EventMgr.Instance.AddEventListener<int>(219, OnUpdateMagicView);
        EventMgr.Instance.AddEventListener<int>(217, OnInitMainUIBar);
        EventMgr.Instance.AddEventListener<mProgressBar>(201, OnCloseTimeBar);
        EventMgr.Instance.AddEventListener<mProgressBar>(202, OnTimeBarFinished);
        EventMgr.Instance.AddEventListener<BarInfo>(203, OnAddTimeBar);
        EventMgr.Instance.AddEventListener<int>(206, OnUpdatePopuBar);
        EventMgr.Instance.AddEventListener<uint>(207, OnSetAlert);
        EventMgr.Instance.AddEventListener<int>(208, OnSetAlert2);
        EventMgr.Instance.AddEventListener<Vctor3>(323, OnChangeMap_Link);
        EventMgr.Instance.AddEventListener<EButton>(324, Set_Main_Btn_Num_State);
        EventMgr.Instance.AddEventListener<int>(397, OnUpdateAllianceCount);
        EventMgr.Instance.AddEventListener<int>(216, OnRefreProBarForLeague);
        EventMgr.Instance.AddEventListener<bool>(341, OnReflash_MailPanel);
        EventMgr.Instance.AddEventListener<bool>(227, OnStopAllBar);
        EventMgr.Instance.AddEventListener<int>(229, OnSetBuffViewNum);
        EventMgr.Instance.AddEventListener<bool>(230, OnEnableBuffVewNum);
        EventMgr.Instance.AddEventListener<List<UIFxInfo>>(240, OnShowMainUIFX);
        EventMgr.Instance.AddEventListener<bool>(246, OnOpenCloudMask);

        EventMgr.Instance.AddEventListener<int>(248, OnPressBottomBtn); // 底部导航按钮
        EventMgr.Instance.AddEventListener<bool>(352, ChangButtomDepth);

        ////任务信息改变
        EventMgr.Instance.AddEventListener<uint>(357, Update_Task_Id);
        EventMgr.Instance.AddEventListener<bool>(361, ChangMap_Event);

        //聊天信息改变 重新接收
        EventMgr.Instance.AddEventListener<List<ChatSytemData.ChatMessageDetails>>(362, OnUpChatInfo);
        EventMgr.Instance.AddEventListener<ChatMessageType>(400, SwitchChatType);

        EventMgr.Instance.AddEventListener<bool>(367, Change_Top_State);   // 设置顶部状态

        EventMgr.Instance.AddEventListener<bool>(374, Update_Task_Guide_MianMenu);      // 引导 推荐任务
        EventMgr.Instance.AddEventListener<bool>(393, OnSet_Magic_Debuff_Effect);

        EventMgr.Instance.AddEventListener<int>(396, MoveDownBottomBtn);//按钮位置下移动
        EventMgr.Instance.AddEventListener<Dictionary<int, attr_info>>(245, SetBottomPartInfo);//设置主界面更改
        EventMgr.Instance.AddEventListener<bool>(505, Clear_Cur_City_info);// 清除 缓存检测数据
        EventMgr.Instance.AddEventListener<bool>(506, City_Change_Check_Event);// 切换城市 更新检测

        EventMgr.Instance.AddEventListener<TimeQueueType>(507, Bar_Guide_MianMenu);

        //引导过程中 重联系统断开 则结束引导  这个时间必须放到最后 由于引导主界面有动态时间设置 
        EventMgr.Instance.AddEventListener<int>(24, ReConnect_TaskEvent);

        //主界面激活按钮 - 支付按钮 - 时间刷新
        EventMgr.Instance.AddEventListener<int>(510, Set_btn_PayActiv_State);

        //活动启动or关闭  则刷新左上角图标
        EventMgr.Instance.AddEventListener<int>(432, UpActivitScoreState);

        //服务器通知 玩家属性变更 
        EventMgr.Instance.AddEventListener<attr_info>((int)ECoreEventType.EVENT_GET_ATTRIBUTENOTIFY, OnUserAttrChanged);
        //监听城内奇迹开启
        EventMgr.Instance.AddEventListener<bool>(444, OnCityLandStateChanged);

        EventMgr.Instance.AddEventListener<UILiveNessMeditor>(441, OnLiveNessChanged);
        // OnlineTick drives the online-reward countdown; OnLineOver switches to the "reward ready"
        // button.
        TickMgr.Instance.OnLineTick += OnlineTick;
        TickMgr.Instance.OnLineOver += OnLineOver;

        EventSysteam.upHeroState += EnableBuffVewNum;
        EventSysteam.OnEnableMainBtn += UpdateMainBtn;
        EventSysteam.OnServerResp += OnServerResp;
        EventSysteam.PlayerHeadIcoMsg += UpPlayerHeadIco;

        EventSysteam.OnClickMap += Btn_ChangeMap;
        EventSysteam.OnClickAlliance += Btn_AlliPanel;

        // The red-dot listeners are grouped so RemoveRedPotListener can undo exactly the same four
        // subscriptions.
        AddRedPotListener();
    }

    /// <summary>
    /// All four handlers end in Upadte_Task_Count; OnVipTimeChanged only calls it when VIP status
    /// actually changes.
    /// </summary>
    private void AddRedPotListener()
    {
        EventSysteam.OnFinishedTaskCountChanged += OnFinishedTaskCountChanged;
        EventSysteam.OnBriefDataChanged += OnBriefDataChanged;
        EventSysteam.OnVipTimeChanged += OnVipTimeChanged;
        EventSysteam.OnLeaveOrJoinAlliance += OnLeaveOrJoinAlliance;
    }
    private void RemoveRedPotListener()
    {
        EventSysteam.OnFinishedTaskCountChanged -= OnFinishedTaskCountChanged;
        EventSysteam.OnBriefDataChanged -= OnBriefDataChanged;
        EventSysteam.OnVipTimeChanged -= OnVipTimeChanged;
        EventSysteam.OnLeaveOrJoinAlliance -= OnLeaveOrJoinAlliance;
    }

    /// <summary>
    /// Refreshes the alliance badge only when the reply carries the no-error code; any other code
    /// leaves the badge as it was.
    /// </summary>
    private void OnLeagueShopRespEvt(int errorCode)
    {
        if (errorCode == (int)error_id.error_id_noerror)
        {
            Upadte_AllianceTips_Count();
        }
    }

    /// <summary>
    /// Order matters here: InitFields caches every widget the later calls touch, so nothing may run
    /// before it.
    /// </summary>
    protected override void fillContent()
    {
        InitFields();
        UpPlayerHeadIco();

        RefreshAccountView();

        // A missing or expired box routes to OnLineOver. That method only swaps the buttons when
        // left_time is exactly 0, so a null box just refreshes the join-alliance button.
        if (TickMgr.Instance.onLineBox != null)
        {
            if (TickMgr.Instance.onLineBox.left_time > 0)
                OnlineTick();
            else
                OnLineOver();
        }
        else
        {
            OnLineOver();
        }

        Upadte_AllianceTips_Count();
        Upadte_Email_Count();
        Upadte_Task_Count();

        // Asks the liveness controller for fresh data. The liveness buttons stay hidden until it
        // reports back.
        GameMgr.Instance.LiveNessController.SendRequest();
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<bool>(253, OnRefresh_RedPot);
        EventMgr.Instance.RemoveEventListener<int>(4, OnRefresh_MainMenu);

        EventMgr.Instance.RemoveEventListener<mProgressBar>(201, OnCloseTimeBar);
        EventMgr.Instance.RemoveEventListener<mProgressBar>(202, OnTimeBarFinished);
        EventMgr.Instance.RemoveEventListener<BarInfo>(203, OnAddTimeBar);
        EventMgr.Instance.RemoveEventListener<int>(206, OnUpdatePopuBar);
        EventMgr.Instance.RemoveEventListener<uint>(207, OnSetAlert);
        EventMgr.Instance.RemoveEventListener<int>(208, OnSetAlert2);
        EventMgr.Instance.RemoveEventListener<Vctor3>(323, OnChangeMap_Link);
        EventMgr.Instance.RemoveEventListener<EButton>(324, Set_Main_Btn_Num_State);
        EventMgr.Instance.RemoveEventListener<int>(397, OnUpdateAllianceCount);
        EventMgr.Instance.RemoveEventListener<int>(216, OnRefreProBarForLeague);
        EventMgr.Instance.RemoveEventListener<bool>(341, OnReflash_MailPanel);

        EventMgr.Instance.RemoveEventListener<int>(217, OnInitMainUIBar);
        EventMgr.Instance.RemoveEventListener<int>(219, OnUpdateMagicView);
        EventMgr.Instance.RemoveEventListener<bool>(227, OnStopAllBar);

        EventMgr.Instance.RemoveEventListener<int>(229, OnSetBuffViewNum);
        EventMgr.Instance.RemoveEventListener<bool>(230, OnEnableBuffVewNum);

        EventMgr.Instance.RemoveEventListener<List<UIFxInfo>>(240, OnShowMainUIFX);
        EventMgr.Instance.RemoveEventListener<bool>(246, OnOpenCloudMask);

        EventMgr.Instance.RemoveEventListener<int>(248, OnPressBottomBtn);
        EventMgr.Instance.RemoveEventListener<bool>(352, ChangButtomDepth);

        EventMgr.Instance.RemoveEventListener<uint>(357, Update_Task_Id);
        EventMgr.Instance.RemoveEventListener<bool>(360, OpenCloudMask);
        EventMgr.Instance.RemoveEventListener<bool>(361, ChangMap_Event);
        EventMgr.Instance.RemoveEventListener<List<ChatSytemData.ChatMessageDetails>>(362, OnUpChatInfo);
        EventMgr.Instance.RemoveEventListener<ChatMessageType>(400, SwitchChatType);
        EventMgr.Instance.RemoveEventListener<bool>(367, Change_Top_State);

        // Removes a listener for event 401 on OnUpChatInfo; the chat listener registered in
        // addEventListener uses 362, which is removed above.
        EventMgr.Instance.RemoveEventListener<List<ChatSytemData.ChatMessageDetails>>(401, OnUpChatInfo);

        EventMgr.Instance.RemoveEventListener<bool>(374, Update_Task_Guide_MianMenu);

        EventMgr.Instance.RemoveEventListener<bool>(393, OnSet_Magic_Debuff_Effect);
        EventMgr.Instance.RemoveEventListener<bool>(394, CorEvent_CloseMask);
        EventMgr.Instance.RemoveEventListener<int>(396, MoveDownBottomBtn);

        EventMgr.Instance.RemoveEventListener<Dictionary<int, attr_info>>(245, SetBottomPartInfo);//设置主界面更改
        EventMgr.Instance.RemoveEventListener<bool>(505, Clear_Cur_City_info);// 清除 缓存检测数据
        EventMgr.Instance.RemoveEventListener<bool>(506, City_Change_Check_Event);// 切换城市 更新检测

        EventMgr.Instance.RemoveEventListener<TimeQueueType>(507, Bar_Guide_MianMenu);

        EventMgr.Instance.RemoveEventListener<int>(24, ReConnect_TaskEvent);

        EventMgr.Instance.RemoveEventListener<int>(510, Set_btn_PayActiv_State);
        EventMgr.Instance.RemoveEventListener<int>(432, UpActivitScoreState);

        EventMgr.Instance.RemoveEventListener<attr_info>((int)ECoreEventType.EVENT_GET_ATTRIBUTENOTIFY, OnUserAttrChanged);
        EventMgr.Instance.RemoveEventListener<bool>(444, OnCityLandStateChanged);

        EventMgr.Instance.RemoveEventListener<UILiveNessMeditor>(441, OnLiveNessChanged);
        // Uses Unity's bool test, so a TickMgr that has already been destroyed at teardown is
        // skipped instead of dereferenced.
        if (TickMgr.Instance)
        {
            TickMgr.Instance.OnLineTick -= OnlineTick;
            TickMgr.Instance.OnLineOver -= OnLineOver;
        }
        EventSysteam.upHeroState -= EnableBuffVewNum;
        EventSysteam.OnEnableMainBtn -= UpdateMainBtn;
        EventSysteam.OnServerResp -= OnServerResp;

        EventSysteam.OnClickMap -= Btn_ChangeMap;
        EventSysteam.OnClickAlliance -= Btn_AlliPanel;
        EventSysteam.PlayerHeadIcoMsg -= UpPlayerHeadIco;

        RemoveRedPotListener();
    }

    protected override void afterFillContent()
    {
        // Check_RebuildBarPanel waits for this flag before it rebuilds the bars.
        m_page_opened = true;  //避免后知后觉 

        Enter_Game_Show(null);

        // Sends a synthetic init-state event so LimitActiveBtn and its red tip appear when
        // activity data already exists at startup.
        if (LimitActivitiesData.Instance.LimitActivitiesDatas.Count > 0)
            UpActivitScoreState(new CoreEvent<int>(432, (int)activities_state.TYPE_INIT_ACTIVITIES));

        UserCastleInfo castle = DataMgr.Instance.GetCurCastleInfo();
        // Both castle values are packed as type × 100 + count; SetBuffViewNum decodes them.
        SetBuffViewNum(castle.CityBuffType);
        SetBuffViewNum(castle.CityMagicType);
        EnableBuffVewNum(castle.HasNewHero);

    }

    private void InitFields()
    {
        // Created empty here. The OnInintChat timer fills it 0.1 s later with the laid-out
        // positions of the four chat labels.
        chartDict = new Dictionary<UILabel, Vector3>();
        Top = getChild("Top").gameObject;
        Bottom = getChild("Bottom").gameObject;
        Bottom_Panel = Bottom.GetComponent<UIPanel>();
        HidePartail = getChild("Top/HidePartail").gameObject;

        UITopBg = getElement<UISprite>("Top/TopBg");
        Btn_ToMapUI = getElement<UIButton>("Bottom/Btns/btn_Map");
        Btn_Alliance = getElement<UIButton>("Bottom/Btns/btn_Alliance");
        Btn_More = getElement<UIButton>("Bottom/Btns/btn_More");
        Btn_Mail = getElement<UIButton>("Bottom/Btns/btn_Email");
        Btn_Mission = getElement<UIButton>("Bottom/Btns/btn_Task");

        Btn_OnLine = getElement<UIButton>("Top/Treasure_Line2");
        Btn_OnLine2 = getElement<UIButton>("Top/Treasure_Line");

        LimitActiveBtn = getElement<UIButton>("Top/HidePartail/btn_limitActivit");

        //这两个按钮 移动动画 和左关联溢出裁剪panel冲突 在设计上没有增加扫光 所以用坐标偏移调整在panel中
        Vector3 pos = Btn_OnLine.transform.localPosition;
        // Only z changes; x and y keep the layout position.
        Btn_OnLine.transform.localPosition = new Vector3(pos.x, pos.y, 500);
        pos = Btn_OnLine2.transform.localPosition;
        Btn_OnLine2.transform.localPosition = new Vector3(pos.x, pos.y, 500);

        getElement<UILabel>(LimitActiveBtn.transform, "Label").text = I18N.T("time_limited_event_12");
        LimitActiveBtn.gameObject.SetActive(false);
        LimitActiveBtn.onClick.Add(new EventDelegate(() =>
        {
            UIMgr.Instance.Open(EUIPage.UI_Activites_Center);
        }));

        // The tween components are removed from Btn_OnLine2, so this button neither moves nor
        // scales.
        TweenPosition tweenposition = Btn_OnLine2.GetComponent<TweenPosition>();
        if (tweenposition)
        {//可移动图标驳回
            Destroy(tweenposition);
        }
        TweenScale tweenscale = Btn_OnLine2.GetComponent<TweenScale>();
        if (tweenscale)
        {//增加缩放特效移动图标驳回
            Destroy(tweenscale);
        }
        LblAddAlliance = getElement<UILabel>("Top/JinBi/lbl_Time");
        LblAddAlliance.text = I18N.T("27");
        BtnAddAlliance = getChild("Top/JinBi/JinBi");
        // Starts hidden. ShowBtnAddAlliance shows it, or destroys its container once the player
        // has joined an alliance.
        BtnAddAlliance.gameObject.AddComponent<UIAddAlliance>();
        BtnAddAlliance.gameObject.SetActive(false);


        onLine_Time = getElement<UILabel>(Btn_OnLine.transform, "lbl_Time");
        onLine_Time2 = getElement<UILabel>(Btn_OnLine2.transform, "lbl_Time");

        Btn_LeagueHelp = getElement<UIButton>("Top/btn_AlliHelp");
        new_getHero = getElement<UIButton>("Top/HidePartail/Btn_Hero");

        btnLiveNess = getElement<UIButton>("Top/HidePartail/Btn_LiveNess");
        btnLiveNess2 = getElement<UIButton>("Top/HidePartail/Btn_LiveNess2");
        btnLiveNess2.gameObject.SetActive(false);
        btnLiveNess.gameObject.SetActive(false);
        // The third argument names a method of this class as a string, so renaming a target method
        // means updating every such string here.
        setButtonClickEvent(btnLiveNess, this, "ClickLiveNessBtn");
        setButtonClickEvent(btnLiveNess2, this, "ClickLiveNessBtn");

        npcTalk = getElement<Transform>("Top/npcTalk");
        UILabel label = getElement<UILabel>(npcTalk, "NpcGroup/Label");
        label.text = I18N.T("hero_tips_5");
        npcTalk.gameObject.SetActive(false);
        // Tapping the NPC bubble opens the newest hero's details and hides the bubble again.
        UIEventListener.Get(getElement<Transform>(npcTalk, "NpcGroup/bg").gameObject).onClick = go =>
        {
            BtnEventGetHero(go);
            npcTalk.gameObject.SetActive(false);
        };

        Btn_Map_Lable = getElement<UILabel>("Bottom/Btns/btn_Map/Label");
        Btn_Alliance_Lable = getElement<UILabel>("Bottom/Btns/btn_Alliance/Label");
        Btn_More_Lable = getElement<UILabel>("Bottom/Btns/btn_More/Label");
        Btn_Mail_Lable = getElement<UILabel>("Bottom/Btns/btn_Email/Label");
        Btn_Mission_Lable = getElement<UILabel>("Bottom/Btns/btn_Task/Label");

        Btn_Map_Lable.text = I18N.T("btn_city_22");
        Btn_Alliance_Lable.text = I18N.T("union_144");
        Btn_More_Lable.text = I18N.T("interior_1");
        Btn_Mail_Lable.text = I18N.T("mail");
        Btn_Mission_Lable.text = I18N.T("item_info_1");

        #region red pot
        // Each badge is optional: if its child is missing, a warning is logged and the field stays
        // null. The Upadte_*_Count methods check for null before using it.
        Transform _moreState = Btn_More.transform.FindChild("State");
        if (_moreState)
        {
            _redPotMore = new RedPotCount(_moreState, "sprNum/lbl_Num");
        }
        else
        {
            Log.ETag("assets", "找不到主界面菜单按钮上面的红点提示");
        }

        Transform _taskState = getChild(HidePartail.transform, "Task/Icon1/sprNum");
        if (_taskState)
        {
            _redPotTask = new RedPotCount(_taskState, "lbl_Num");
        }
        else
        {
            Log.ETag("assets", "找不到主界面任务按钮上面的红点提示");
        }

        Transform _mailState = Btn_Mail.transform.FindChild("sprNum");
        if (_mailState)
        {
            _redPotMail = new RedPotCount(_mailState, "lbl_Num");
        }
        else
        {
            Log.ETag("assets", "找不到主界面邮件按钮上面的红点提示");
        }

        // Unlike the badges, this lookup is not guarded, so the alliance button must have a
        // "State" child.
        m_Alliance_Btn_State = Btn_Alliance.transform.FindChild("State").gameObject;
        Transform _allianceState = m_Alliance_Btn_State.transform.FindChild("sprNum");
        if (_allianceState)
        {
            _redPotAlliance = new RedPotCount(_allianceState, "lbl_Num");
        }
        else
        {
            Log.ETag("assets", "找不到主界面联盟按钮上面的红点提示");
        }
        #endregion

        // The no-alliance red dot and the alliance war effect start hidden. OnRefresh_RedPot and
        // Upadte_AllianceTips_Count turn them on.
        RedPot = m_Alliance_Btn_State.transform.FindChild("Red").transform;
        RedPot.gameObject.SetActive(false);
        FX_UIAlliance = m_Alliance_Btn_State.transform.FindChild("FX_UIAlliance_New");
        FX_UIAlliance.gameObject.SetActive(false);

        m_Alarm_Go = getChild("Top/btn_Alert").gameObject;
        m_btn_WorldBoss = getChild("Top/btn_WorldBoss").gameObject;
        lblWorldBoss = getElement<UILabel>(m_btn_WorldBoss.transform, "lbl_Name");
        // The boss button stays hidden until Update sees state 1 or 2 while the kingdom scene is
        // active.
        getChild(m_btn_WorldBoss.transform, "HelpNum").gameObject.SetActive(false);
        m_btn_WorldBoss.SetActive(false);

        UIEventListener.Get(m_Alarm_Go.gameObject).onClick = Btn_m_Alarm_Btn;
        UIEventListener.Get(m_btn_WorldBoss).onClick = ClickBtnWorldBoss;

        m_Alarm_Spr = m_Alarm_Go.GetComponent<UISprite>();
        m_Alarm_Bg = m_Alarm_Go.transform.FindChild("RedBroder").gameObject;

        HeadBase_User = getChild("Top/LeftTopFunction/HeadBase").gameObject;
        HeadBase_City = getChild("Top/LeftTopFunction/WildHead").gameObject;
        Race_Pic = getElement<UISprite>("Top/HidePartail/RaceFlag");
        Res_Stone = getElement<UILabel>("Top/Resource/btn_Stone/lbl_Count");
        Res_Wood = getElement<UILabel>("Top/Resource/btn_Wood/lbl_Count");
        Res_Iron = getElement<UILabel>("Top/Resource/btn_Iron/lbl_Count");
        Res_Food = getElement<UILabel>("Top/Resource/btn_Food/lbl_Count");
        Res_Sliver = getElement<UILabel>("Top/Resource/btn_Sliver/lbl_Count");

        spr_Head = getElement<UISprite>(HeadBase_User.transform, "spr_Head");//玩家头像
        BuffView = getChild("Top/buff_View").gameObject;

        m_Task_Go = getChild("Top/HidePartail/Task").gameObject;
        m_Task_Icon1 = m_Task_Go.transform.FindChild("Icon1").gameObject;
        m_Task_Icon2 = m_Task_Go.transform.FindChild("Icon2").gameObject;
        m_Task_Cont_Go = m_Task_Go.transform.FindChild("InfoPan").gameObject;
        m_Task_Btn = m_Task_Cont_Go.GetComponent<UIButton>();
        m_Task_Cont = m_Task_Cont_Go.transform.FindChild("lbl_Cont").GetComponent<UILabel>();
        m_Task_Guide_Hand = m_Task_Go.transform.FindChild("eff_Hand").gameObject;
        m_Task_Go.transform.FindChild("Icon1/Lbl_Title").GetComponent<UILabel>().text = I18N.T("task_17");

        m_Task_Guide_Hand.SetActive(false);
        m_Task_Cont_Go.SetActive(false);
        m_Task_Icon2.SetActive(false);

        UIFX_Power = getChild("MainUIFX/FX_Power");
        UIFX_Popu = getChild("MainUIFX/FX_Popu");
        UIFX_PowerText = getElement<TweenScale>(HidePartail.transform, "Strength");

        ProgressBarItem = getChild("BarItem").gameObject;
        ProgressPanel = getChild("Top/BarPanel").gameObject;
        scrollView = getElement<UIPanel>(ProgressPanel.transform, "ScrollView");
        ProgressGrid = getElement<UIGrid>(ProgressPanel.transform, "ScrollView/BarGrid");
        ProgressBtn = getElement<UIButton>(ProgressPanel.transform, "btn_More");

        // The drop-down panel is added at runtime. It gets the panel widget, its toggle button,
        // the grid, the count label on that button and BarMaxHeight.
        TimebarPanel = ProgressPanel.AddComponent<mDropDownPanel>();
        TimebarPanel.InitFields(ProgressPanel.GetComponent<UIWidget>(), ProgressBtn, ProgressGrid,
                                ((Transform)ProgressBtn.transform.FindChild("lbl_barNum")).GetComponent<UILabel>(),
                                BarMaxHeight);

        m_Magicbar_spr = getChild("Top/MagicBar/spr_Inner");
        // The top widget's width follows the fill ratio in UpdateMagicView, so the cap sits where
        // the fill ends.
        m_Magicbra_Top = m_Magicbar_spr.FindChild("TopWidget");

        m_Spr_btn_PayActiv = getElement<UISprite>("Top/HidePartail/btn_PayActiv");
        m_btn_PayActiv_FX = m_Spr_btn_PayActiv.transform.FindChild("FXRoot").gameObject;
        m_Lbl_PayActiv = getElement<UILabel>("Top/HidePartail/btn_PayActiv/lbl_LeftTime");
        // Hidden until event 510 reports state 1 or 2.
        setButtonClickEvent(((UISprite)m_Spr_btn_PayActiv).gameObject.GetComponent<UIButton>(), this, "Btn_btn_PayActiv");
        ((UISprite)m_Spr_btn_PayActiv).gameObject.SetActive(false);

        // The task root opens the task hub. The InfoPan child is named after the recommended task
        // id, which Btn_Onclik_Task_Tips parses back.
        UIEventListener.Get(m_Task_Go).onClick = Btn_Onclik_OpenTask;
        UIEventListener.Get(m_Task_Cont_Go).onClick = Btn_Onclik_Task_Tips;

        UIEventListener.Get(getElement<Transform>(HidePartail.transform, "VIP").gameObject).onClick = go =>
        {
            UIMgr.Instance.Open(EUIPage.UI_Vip_Interface);
        };

        setButtonClickEvent(Btn_ToMapUI, this, "Btn_ChangeMap");
        setButtonClickEvent(Btn_Alliance, this, "Btn_AlliPanel");
        setButtonClickEvent(Btn_More, this, "Btn_MorePanel");
        setButtonClickEvent(Btn_Mail, this, "Btn_MailPanel");
        // The Mission button opens the item backpack through Btn_ShopPanel.
        setButtonClickEvent(Btn_Mission, this, "Btn_ShopPanel");
        // Each resource button passes its Res_Type name as a string, which Btn_ShowResPanel
        // forwards to the resource list page.
        setButtonClickEvent(getElement<UIButton>("Top/Resource/btn_Stone"), this, "Btn_ShowResPanel", Res_Type.stone.ToString());
        setButtonClickEvent(getElement<UIButton>("Top/Resource/btn_Wood"), this, "Btn_ShowResPanel", Res_Type.wood.ToString());
        setButtonClickEvent(getElement<UIButton>("Top/Resource/btn_Food"), this, "Btn_ShowResPanel", Res_Type.food.ToString());
        setButtonClickEvent(getElement<UIButton>("Top/Resource/btn_Iron"), this, "Btn_ShowResPanel", Res_Type.iron.ToString());
        setButtonClickEvent(getElement<UIButton>("Top/Resource/btn_Sliver"), this, "Btn_ShowResPanel", Res_Type.sliver.ToString());
        setButtonClickEvent(getElement<UIButton>(HeadBase_City.transform, "spr_Head"), this, "BtnEventCityView");
        setButtonClickEvent(getElement<UIButton>(HeadBase_User.transform, "spr_Head"), this, "BtnEventHeroView");
        setButtonClickEvent(new_getHero, this, "BtnEventHero");
        setButtonClickEvent(Btn_LeagueHelp, this, "BtnEventOpenLeagueHelp");
        setButtonClickEvent(Btn_OnLine, this, "BtnEventOpenSystemOnLine");
        setButtonClickEvent(Btn_OnLine2, this, "BtnEventOpenSystemOnLine");
        setButtonClickEvent(getElement<UIButton>(BuffView.transform, "btn_CityBuff"), this, "BtnBuffNum_City");
        setButtonClickEvent(getElement<UIButton>(BuffView.transform, "btn_MagicBuff"), this, "BtnBuffNum_Magic");
        setButtonClickEvent(getElement<UIButton>(HidePartail.transform, "Strength"), this, "BtnStrangth_View");

        BtnCharge = getElement<UIButton>(HidePartail.transform, "Gold");

        // Chat and resources are set up last, once the fields they read exist.
        OnInintChat();
        RefreshCastleResInfo();
    }
    #endregion


    #region RedPot Client
    void OnFinishedTaskCountChanged()
    {
        Upadte_Task_Count();
    }

    void OnBriefDataChanged()
    {
        Upadte_Task_Count();
    }

    void OnLeaveOrJoinAlliance()
    {
        Upadte_Task_Count();
    }

    /// <summary>
    /// Keeps the task badge in step with VIP status, because VIP tasks only count while VIPTime
    /// &gt; 0. Example: first call with VIPTime 3600 recounts and stores 3600; a later VIPTime of 0
    /// stores 0 and recounts; VIPTime 7200 after that reaches the last branch, recounts and stores
    /// 7200. While both values stay positive nothing happens, and the snapshot is not refreshed.
    /// </summary>
    private void OnVipTimeChanged()
    {
        if (time == -1)
        {
            Upadte_Task_Count();
            time = DataMgr.Instance.UserData.VIPTime;
        }
        else
        {
            if (this.time > 0 && DataMgr.Instance.UserData.VIPTime > 0) //在线
            {

            }
            else if (this.time > 0 && DataMgr.Instance.UserData.VIPTime <= 0) {//离线
                this.time = 0;
                Upadte_Task_Count();
            }
            else if(this.time ==0 && DataMgr.Instance.UserData.VIPTime <= 0)//没有vip玩家
            {

            }
            else
            {
                Upadte_Task_Count();
                time = DataMgr.Instance.UserData.VIPTime;
            }
        }
    }
    #endregion

    protected void ClickLiveNessBtn()
    {
        // Opens the liveness page. Both liveness buttons are bound to this method.
        Log.D("LiveNess UIMainMenu.ClickLiveNessBtn");
        UIMgr.Instance.Open(EUIPage.UI_Live_Ness);
    }

    // 半透明遮罩
    #region  Cloud_Mask
    private void InitCloudMask()
    {
        // Needs a "Mask" object under the UI root with children bg1, bg2, lblTips and, when
        // opening, "Pariticles".
        MaskTransform = UIMgr.Instance.UIROOT.transform.FindChild("Mask");
        m_Cloud1 = MaskTransform.FindChild("bg1");
        m_Cloud2 = MaskTransform.FindChild("bg2");
        m_lblCoundTip = MaskTransform.FindChild("lblTips").GetComponent<UILabel>();
        m_Cloud1.gameObject.SetActive(true);
        m_Cloud2.gameObject.SetActive(false);
        // Only the keys are kept; a tip is looked up by key through I18N when the mask opens.
        TipKeys = ConfigMgr.Instance.getTable("loadingkey").Keys.ToList();
    }

    private void On_Open_CloudMask(bool isAutoOpen)
    {
        // A second open while the mask is up is ignored, so touch blocking is not stacked.
        if (isMasking) return;
        InitTip();
        MaskTransform.gameObject.SetActive(true);
        Transform trans = MaskTransform.FindChild("Pariticles");
        // The particles get render queue 4500, a higher queue than the other render queues set in
        // this class (3015 and the bar panel's queue + 2).
        trans.SetMaterialRenderQueue(4500);
        isMasking = true;
        // Opened this way, the mask closes itself after notifyViewTime (2 s). Touch is blocked for
        // 3 s, but On_Close_CloudMask frees touch itself when it runs at 2 s. Without auto-close
        // the block lasts until On_Close_CloudMask runs.
        if (isAutoOpen)
        {
            Invoke("On_Close_CloudMask", notifyViewTime);
            UIMgr.Instance.BlockingScreenTouch(notifyViewTime + 1);
        }
        else
            UIMgr.Instance.BlockingScreenTouch();
    }

    private void InitTip()
    {
        // Random.Range with ints excludes the upper bound, so the index is in [0, Count). The
        // table must hold at least one key.
        int randomIndex = Random.Range(0, TipKeys.Count);
        m_lblCoundTip.text = I18N.T(TipKeys[randomIndex]);
        m_lblCoundTip.width = 500;
    }

    /// <summary>
    /// Called by name through Invoke, so the string "On_Close_CloudMask" must match this method.
    /// The guard makes a second scheduled close a no-op.
    /// </summary>
    private void On_Close_CloudMask()
    {
        if (!isMasking) return;
        isMasking = false;
        MaskTransform.SetSafeActive(false);
        // Reports the wait-complete response with code 2 before releasing touch.
        EventSysteam.Raise_WaitEventComplete_Handle(BuildCompleteType.Resp, 2);
        UIMgr.Instance.FreeScreenTouch();
    }

    /// <summary>
    /// Hides the mask and reports completion like On_Close_CloudMask, but skips the isMasking guard
    /// and does not free screen touch.
    /// </summary>
    private void On_AutoCloseCloudMask()
    {
        isMasking = false;
        MaskTransform.SetSafeActive(false);
        EventSysteam.Raise_WaitEventComplete_Handle(BuildCompleteType.Resp, 2);
    }
    #endregion

    private void CamZoom()
    {
        // Zooms the city camera from 14 to 6. Scheduled by name in OnOpenCloudMask after the mask
        // clears.
        CitySceneMgr.Instance.MainCameraZoom(14f, 6f, true);
    }

    private void CamZoom_Out()
    {
        CitySceneMgr.Instance.MainCameraZoom(6f, 14f, false);
    }

    private void Set_KingDom_Cam_Smooth()
    {
        KindomSceneMgr.Instance.m_CameraDrag.Set_distance_Smooth();
    }

    #region 顶部玩家资源信息
    /// <summary>
    /// Returns early until InitFields has run. Numbers use the "N0" format, e.g. power 1234567 is
    /// shown with group separators as 1,234,567 under a culture that uses commas.
    /// </summary>
    private void RefreshAccountView()
    {
        if (HidePartail == null)
            return;

        getElement<UILabel>(HidePartail.transform, "VIP/lbl_Num").text = DataMgr.Instance.UserData.VIPLv.ToString();
        getElement<UILabel>(HidePartail.transform, "Strength/lbl_Num").text = DataMgr.Instance.UserData.Power.ToString("N0");
        getElement<UILabel>(HidePartail.transform, "Gold/lbl_Num").text = string.Format("{0:N0}", DataMgr.Instance.UserData.Gold);

        getElement<UILabel>(HeadBase_User.transform, "PlayerLv/lbl_LvNum").text = DataMgr.Instance.UserData.Level.ToString();

        getElement<UISprite>(HidePartail.transform, "VIP").color = Color.white;
        // The VIP badge is tinted black once VIP time has run out and white otherwise.
        if (DataMgr.Instance.UserData.VIPTime <= 0)
        {
            getElement<UISprite>(HidePartail.transform, "VIP").color = Color.black;
            
        }
        ShowBtnAddAlliance();

        // The previous timer is cleared before a new one starts, so repeated refreshes never stack
        // timers. The new one repeats every second and shows FX_full while hero points are at or
        // above their store limit, e.g. store 10 and current 10.
        TimerUtil.ClearTimer(timeidHp);
        timeidHp = TimerUtil.SetCountdownRepeat(-1, 1f, () =>
        {
            bool isActive = DataMgr.Instance.UserData.HeroPoint.StoreNum <= DataMgr.Instance.UserData.HeroPoint.CurrentNum;
            getElement<Transform>(HeadBase_User.transform, "FX_full").gameObject.SetActive(isActive);
        });
    }

    private void RefreshCastleLv()
    {
        if (HeadBase_City == null)
            return;

        UserCastleInfo cInfo = DataMgr.Instance.GetCurCastleInfo();
        if (cInfo != null)
        {
            // The same config icon is set as the sprite and as the button's normal sprite, so the
            // button's state changes keep showing the castle-level icon.
            getElement<UISprite>(HeadBase_City.transform, "spr_Head").spriteName = ConfigMgr.Instance.getValue(cInfo.Level, "icon", "city_level");
            getElement<UIButton>(HeadBase_City.transform, "spr_Head").normalSprite = ConfigMgr.Instance.getValue(cInfo.Level, "icon", "city_level");
            getElement<UILabel>(HeadBase_City.transform, "CityLv/lbl_LvNum").text = cInfo.Level.ToString();
        }
    }

    private void RefreshCastleRaceFlag()
    {
        if (Race_Pic == null)
            return;

        UserCastleInfo cInfo = DataMgr.Instance.GetCurCastleInfo();
        if (cInfo != null)
        {
            // Race 0 hides the flag; any other race looks up its flag sprite in "city_race".
            if ((int)cInfo.Race == 0)
            {
                Race_Pic.gameObject.SetActive(false);
            }
            else
            {
                Race_Pic.spriteName = ConfigMgr.Instance.getValue((int)cInfo.Race, "flagTitle", "city_race");
                Race_Pic.gameObject.SetActive(true);
            }
        }
    }

    private void RefreshCastleResInfo()
    {
        if (Res_Stone == null)
            return;

        UserCastleInfo cInfo = DataMgr.Instance.GetCurCastleInfo();
        if (cInfo != null)
        {
            Res_Stone.text = UIUsefulTool.NumberFormat(cInfo.Res_stone.CurrentNum);
            Res_Wood.text = UIUsefulTool.NumberFormat(cInfo.Res_wood.CurrentNum);
            Res_Iron.text = UIUsefulTool.NumberFormat(cInfo.Res_iron.CurrentNum);
            Res_Food.text = UIUsefulTool.NumberFormat(cInfo.Res_food.CurrentNum);
            // Food turns red when its output is zero or negative.
            Res_Food.color = (cInfo.Res_food.OutputNum <= 0) ? Color.red : Color.white;
            Res_Sliver.text = UIUsefulTool.NumberFormat(cInfo.Res_sliver.CurrentNum);

            UpdateMagicView(cInfo);
        }
    }

    /// <summary>
    /// 2.1 采集点没有采集完 负数（缺粮）向上冒减少粮食的红色字体
    /// </summary>
    private void RefreshOutFood()
    {
        if (Res_Food == null)
            return;

        UserCastleInfo cInfo = DataMgr.Instance.GetCurCastleInfo();
        if (cInfo != null && cInfo.Res_food.OutputNum < 0)
        {
            if (cInfo.Res_food.CurrentNum > cInfo.Res_food.ProtectNum)
            {
                RefreshOutFood(Res_Food.transform.parent.gameObject, cInfo);
            }

            if (cInfo.Res_food.CurrentNum <= cInfo.Res_food.ProtectNum)
            {
                if (cInfo.Res_wood.CurrentNum > cInfo.Res_wood.ProtectNum)
                {
                    RefreshOutFood(Res_Wood.transform.parent.gameObject, cInfo);
                }
                if (cInfo.Res_wood.CurrentNum <= cInfo.Res_wood.ProtectNum)
                {
                    if (cInfo.Res_stone.CurrentNum > cInfo.Res_stone.ProtectNum)
                    {
                        RefreshOutFood(Res_Stone.transform.parent.gameObject, cInfo);
                    }
                    if (cInfo.Res_stone.CurrentNum <= cInfo.Res_stone.ProtectNum)
                    {
                        if (cInfo.Res_iron.CurrentNum > cInfo.Res_iron.ProtectNum)
                        {
                            RefreshOutFood(Res_Iron.transform.parent.gameObject, cInfo);

                        }

                        if (cInfo.Res_iron.CurrentNum <= cInfo.Res_iron.ProtectNum)
                        {
                            if (cInfo.Res_sliver.CurrentNum > cInfo.Res_sliver.ProtectNum)
                            {
                                RefreshOutFood(Res_Sliver.transform.parent.gameObject, cInfo);
                            }
                        }
                    }
                }
            }
        }
    }

    private void RefreshOutFood(GameObject parent, UserCastleInfo cInfo)
    {
        // Clones the whole resource button as a sibling, so the floating copy looks like the
        // original.
        GameObject outFood = Instantiate(parent) as GameObject;
        if (outFood != null)
        {
            outFood.transform.SetParent(parent.transform.parent, false);
            // The anchor is removed at once, so it cannot pin the clone back to the original
            // position while it moves.
            DestroyImmediate(outFood.GetComponent<UIAnchor>());
            // Shows the food output divided by 60, e.g. -600 gives -10 before NumFormat.
            outFood.GetComponentInChildren<UILabel>().text = UIUsefulTool.NumFormat(cInfo.Res_food.OutputNum / 60);
            // Moves down to local y -100 over 1.5 s, then destroys the clone. The fade below
            // starts at 0.8 s and lasts 0.7 s, so it ends together with the move.
            outFood.transform.DOLocalMoveY(-100f, 1.5f).SetEase(Ease.Linear).OnComplete(() =>
            {
                DestroyImmediate(outFood);
            });

            UIWidget widget = outFood.GetComponent<UIWidget>();
            // The collider is disabled and the button removed, so the floating copy cannot receive
            // clicks.
            outFood.GetComponent<Collider>().enabled = false;
            DestroyImmediate(outFood.GetComponent<UIButton>());
            DOTween.To(() => { return widget.alpha; }
                                    , x => { widget.alpha = x; }
                                    , 0f, 0.7f).SetDelay(0.8f).SetEase(Ease.Linear);
            outFood.GetComponentInChildren<UILabel>().color = Color.red;

        }
    }

    /// <summary>
    /// num / 100 为类型（1 城市Buff，2 魔法Buff），num % 100 为数量
    /// </summary>
    /// <param name="num"></param>
    private void SetBuffViewNum(int num)
    {
        // Example: 103 gives type 1 and count 3, so the city label shows "3" and a buff info
        // request is sent. 200 gives type 2 and count 0, so the magic label and the debuff effect
        // are hidden. Types other than 1 and 2 change nothing.
        int type = num / 100;
        int val = num % 100;
        UILabel numLable = null;

        if (type == 1)
        {
            numLable = getElement<UILabel>(BuffView.transform, "btn_CityBuff/lbl_num");
            if (val > 0)
            {
                numLable.gameObject.SetActive(true);
                numLable.text = val.ToString();
                NetMgr.Instance.UINetCastleMsg.Send_Get_BuffInfo_Request(DataMgr.CCastleGuid, 0, 0);
            }
            else
            {
                numLable.gameObject.SetActive(false);
                NetMgr.Instance.UINetCastleMsg.ClearCityBuffState(DataMgr.CCastleGuid);
            }
        }
        else if (type == 2)
        {//2.1需求
            numLable = getElement<UILabel>(BuffView.transform, "btn_MagicBuff/lbl_num");
            if (val > 0)
            {
                numLable.gameObject.SetActive(true);
                numLable.text = val.ToString();
                // Magic buffs are requested with arguments 1 and 2, city buffs above with 0 and 0.
                NetMgr.Instance.UINetCastleMsg.Send_Get_BuffInfo_Request(DataMgr.CCastleGuid, 1, 2);
            }
            else
            {
                numLable.gameObject.SetActive(false);
                isShow_MagicDebuff = false;
                getChild("Top/buff_View/btn_MagicBuff/DebuffEffect").gameObject.SetActive(false);
            }
        }
    }

    private void EnableBuffVewNum(bool enable)
    {
        BuffView.gameObject.SetActive(enable);
    }

    private void EnableBuffVewNum(int newHero)
    {
        // Returns when the button has not been looked up yet.
        if (!new_getHero)
        {
            return;
        }
        // The pick-hero button shows for one or more new heroes.
        new_getHero.gameObject.SetActive(newHero >= 1);
    }

    /// <summary>
    /// Closes the kingdom page, then toggles scenes using the current castle's position as the jump
    /// target. Without castle info only the page is closed and no scene changes.
    /// </summary>
    private void Btn_ChangeMap()
    {
        UIMgr.Instance.Close(EUIPage.UI_Kingdom);

        UserCastleInfo cInfo = DataMgr.Instance.GetCurCastleInfo();
        if (cInfo != null)
        {
            vec_tiaozhuan = new Vctor2(cInfo.PosX, cInfo.PosY);

            ChangeScence();
            DataMgr.CKingID = DataMgr.Instance.UserData.KingID;
        }

        // During a guide drama the hidden UI is asked to recover after the switch.
        if (GuideDramaMgr.IsGuideDramaing)
        {
            EventSysteam.RaiseRecoverUI();
        }
    }
    #endregion

    protected override void handleLanguage()
    {
        base.handleLanguage();

        SetButtonText("Top/buff_View/btn_CityBuff", "btn6");
        SetButtonText("Top/buff_View/btn_MagicBuff", "btn7");
    }

    /// <summary>
    /// Toggles between city and kingdom according to BtnMapPressed. The alliance button is released
    /// first and relabelled with its default text and sprite, since leaving for the map also ends
    /// the alliance scene. Pressing the map relabels it "btn_city_23" and records it as btn_Record.
    /// Releasing it returns to the city and clears btn_Record.
    /// </summary>
    public void ChangeScence()
    {
        ResetBottomBtns();

        BtnMoveDown(false, Btn_Alliance.gameObject, BottomBtnMove, I18N.T("player_info_4"), "Btn_LianMeng");
        m_Alliance_Btn_State.SetActive(true);
        BtnAlliPressed = false;

        if (!BtnMapPressed)
        {
            BtnMoveDown(true, Btn_ToMapUI.gameObject, BottomBtnMove, I18N.T("btn_city_23"), "Btn_ChengChi");
            SceneMgr.Instance.Change_Scene(Scene_Type.Scene_KingDom, vec_tiaozhuan);
            btn_Record = Btn_ToMapUI;

        }
        else
        {
            BtnMoveDown(false, Btn_ToMapUI.gameObject, BottomBtnMove, I18N.T("btn_city_22"), "Btn_Ditu");
            SceneMgr.Instance.Change_Scene(Scene_Type.Scene_City);
            btn_Record = null;
        }
        // Flipped last, because both branches above read the old value.
        BtnMapPressed = !BtnMapPressed;

    }

    /// <summary>
    /// Invoked by name from ChangMap_Event one second after the event. It clears open panels,
    /// adapts the top bar to the new scene and dispatches event 309.
    /// </summary>
    private void OnChangeMap()
    {
        UIMgr.Instance.ClearUIPanel();



        ToMapUIHideItem();
        EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(309, true));

    }

    private void ToMapUIHideItem()
    {

        Vector3 posHidePartail = ProgressPanel.transform.localPosition;
        // City shows the player head and the hidden part, and hides the kingdom page. Kingdom
        // shows the castle head and opens the kingdom page unless a guide drama runs. Any other
        // scene shows the castle head only and keeps the current background sprite.
        if (SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_City)
        {

            HidePartail.SetActive(true);
            HeadBase_User.SetActive(true);
            HeadBase_City.SetActive(false);
            UITopBg.spriteName = "Spr_Main_DingBu_Box1";

            UIMgr.Instance.Hide(EUIPage.UI_Kingdom);
        }
        else if (SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_KingDom)
        {
            HidePartail.SetActive(false);
            HeadBase_User.SetActive(false);
            HeadBase_City.SetActive(true);
            UITopBg.spriteName = "Spr_Main_DingBu_Box2";

            if (!GuideDramaMgr.IsGuideDramaing)
                UIMgr.Instance.Open(EUIPage.UI_Kingdom);
        }
        else
        {
            HidePartail.SetActive(false);
            HeadBase_User.SetActive(false);
            HeadBase_City.SetActive(true);
        }

        // Height = pixelSize × (sprite height + top padding + bottom padding), rounded. Example:
        // pixelSize 1 and a 101 px sprite without padding give 101, which the next step raises to
        // 102. Odd results are always bumped to the next even number.
        int newHeight = Mathf.RoundToInt(UITopBg.pixelSize * (UITopBg.GetAtlasSprite().height + UITopBg.GetAtlasSprite().paddingTop + UITopBg.GetAtlasSprite().paddingBottom));
        if ((newHeight & 1) == 1)
        {
            ++newHeight;
        }
        UITopBg.height = newHeight;

        // The grid re-lays its bars once the top background has its new height.
        ProgressGrid.repositionNow = true;
    }

    #region  bottom buttons feat.
    private void Btn_AlliPanel()
    {
        // Any other open bottom panel is closed first. ResetBottomBtns also lifts the scene button
        // (map or alliance) by BottomBtnMove, so a closing overlay can press it back down.
        if (CurShowBtn != 1) { ResetBottomBtns(); }

        // Pressing the alliance button opens the alliance pages without a league. With a league it
        // switches to the alliance scene and makes the alliance button the way back to the city.
        if (!BtnAlliPressed)
        {
            m_Alliance_Btn_State.SetActive(false);
            BtnMoveDown(true, Btn_Alliance.gameObject, BottomBtnMove);
            BtnAlliPressed = true;
            CurShowBtn = 1;

            uint selfLeagueId = DataMgr.Instance.LeagueData.SelfLeagueID;

            if (selfLeagueId == 0)
            {
                UIMgr.Instance.Open(EUIPage.UI_AllianceNew);
            }
            else
            {
                // A league that owns a castle needs its castle building data first. If that data
                // is missing it is requested instead of switching scenes.
                if (DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueCastle_State != (int)Rifle_League_Castle_State.Not_belong_castle)
                {
                    if (DataMgr.Instance.AlliaCasDataMgr.m_My_League_Castle == null || DataMgr.Instance.AlliaCasDataMgr.m_My_League_Castle.Build_Dic == null)
                    { NetMgr.Instance.NetMsgAllianceCastle.Get_League_Castle_Request(selfLeagueId); }
                    else
                    { SceneMgr.Instance.Change_Scene(Scene_Type.Scene_Alliance); }
                }
                else
                    SceneMgr.Instance.Change_Scene(Scene_Type.Scene_Alliance);

                {
                    // The map button is released and relabelled, because the alliance scene
                    // replaces the map as the active scene.
                    BtnMoveDown(false, Btn_ToMapUI.gameObject, BottomBtnMove, I18N.T("btn_city_22"), "Btn_Ditu");
                    BtnMapPressed = false;

                    BtnMoveDown(true, Btn_Alliance.gameObject, BottomBtnMove, I18N.T("btn_city_23"), "Btn_ChengChi");

                    btn_Record = Btn_Alliance;
                }
            }
        }
        else
        {
            m_Alliance_Btn_State.SetActive(true);
            BtnMoveDown(false, Btn_Alliance.gameObject, BottomBtnMove);

            // Releasing inside the alliance scene returns to the city and restores both default
            // labels. Outside it, only the two alliance pages are closed.
            if (SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_Alliance)
            {
                SceneMgr.Instance.Change_Scene(Scene_Type.Scene_City);

                BtnMoveDown(false, Btn_ToMapUI.gameObject, BottomBtnMove, I18N.T("btn_city_22"), "Btn_Ditu");
                BtnMapPressed = false;
                BtnMoveDown(false, Btn_Alliance.gameObject, BottomBtnMove, I18N.T("player_info_4"), "Btn_LianMeng");
                btn_Record = null;
            }
            else
            {
                UIMgr.Instance.Close(EUIPage.UI_AllianceMain);
                UIMgr.Instance.Close(EUIPage.UI_AllianceNew);
            }
            BtnAlliPressed = false;
            CurShowBtn = 0;
        }
    }

    /// <summary>
    /// Toggles the "more" menu. Pressing closes the alliance main and task entry pages first.
    /// Releasing presses btn_Record back down, because ResetBottomBtns lifted it.
    /// </summary>
    private void Btn_MorePanel()
    {
        if (CurShowBtn != 2) { ResetBottomBtns(); }

        if (!BtnMorePressed)
        {
            UIMgr.Instance.Close(EUIPage.UI_AllianceMain);
            UIMgr.Instance.Close(EUIPage.UI_TaskEnter);
            BtnMoveDown(true, Btn_More.gameObject, BottomBtnMove);
            UIMgr.Instance.Open(EUIPage.UI_MoreMenu);
            BtnMorePressed = true;
            CurShowBtn = 2;
        }
        else
        {
            BtnMoveDown(false, Btn_More.gameObject, BottomBtnMove);
            UIMgr.Instance.Close(EUIPage.UI_MoreMenu);
            BtnMorePressed = false;
            CurShowBtn = 0;
            if (btn_Record != null)
            {
                BtnMoveDown(true, btn_Record.gameObject, BottomBtnMove);
            }
        }
    }

    /// <summary>
    /// Pressing sends a request for all mail types and does not open a page here. Releasing closes
    /// the mail page and presses btn_Record back down.
    /// </summary>
    private void Btn_MailPanel()
    {
        if (CurShowBtn != 3) { ResetBottomBtns(); }

        if (!BtnMailPressed)
        {
            UIMgr.Instance.Close(EUIPage.UI_AllianceMain);
            BtnMoveDown(true, Btn_Mail.gameObject, BottomBtnMove);
            BtnMailPressed = true;
            CurShowBtn = 3;

            Log.DTag(GetType().Name, "请求所有邮件类型");
            NetMgr.Instance.UINetEmailMsgNew.Get_type_mail_EX_request();
        }
        else
        {
            BtnMoveDown(false, Btn_Mail.gameObject, BottomBtnMove);
            BtnMailPressed = false;
            CurShowBtn = 0;
            UIMgr.Instance.Close(EUIPage.UI_Email_Total);
            if (btn_Record != null)
            {
                BtnMoveDown(true, btn_Record.gameObject, BottomBtnMove);
            }
        }
    }

    /// <summary>
    /// When the item page is already open this goes through the toggle, which closes it. Otherwise
    /// it opens the backpack directly, without changing any bottom button state.
    /// </summary>
    private void Btn_OC_ShopPanel()
    {
        if (UIMgr.Instance.GetPage(EUIPage.UI_ItemMain) != null)
        {
            Btn_ShopPanel();
        }
        else
        {
            ItemMgr.Instance.RechangeShopTableData();
            ItemMgr.Instance.DisposeShopData();
            UIMgr.Instance.Open(EUIPage.UI_ItemMain, new Vctor2(OpenItemType.Backpack, UIItemMain_ItemType.Func_Item));
        }
    }

    /// <summary>
    /// Shop data is rebuilt before the backpack opens on its function-item tab. Releasing also
    /// closes the space page through DataMgr.
    /// </summary>
    private void Btn_ShopPanel()
    {
        if (CurShowBtn != 4) { ResetBottomBtns(); }

        if (!BtnMisoPressed)
        {
            UIMgr.Instance.Close(EUIPage.UI_AllianceMain);
            ItemMgr.Instance.RechangeShopTableData();
            ItemMgr.Instance.DisposeShopData();
            UIMgr.Instance.Open(EUIPage.UI_ItemMain, new Vctor2(OpenItemType.Backpack, UIItemMain_ItemType.Func_Item));

            BtnMoveDown(true, Btn_Mission.gameObject, BottomBtnMove);
            BtnMisoPressed = true;
            CurShowBtn = 4;
        }
        else
        {
            BtnMoveDown(false, Btn_Mission.gameObject, BottomBtnMove);
            BtnMisoPressed = false;
            CurShowBtn = 0;
            UIMgr.Instance.Close(EUIPage.UI_ItemMain);
            DataMgr.Instance.CloseSpacePage();
            if (btn_Record != null)
            {
                BtnMoveDown(true, btn_Record.gameObject, BottomBtnMove);
            }
        }
    }

    /// <summary>
    /// if current some btn is pressed, then press it back
    /// 切换底部按钮时，重置底部所有按钮为弹起状态。
    /// </summary>
    private void ResetBottomBtns()
    {
        // Each toggle is called while its pressed flag is set, so it runs its release branch. It
        // does not reset again, because CurShowBtn equals its own id at that moment. Example:
        // CurShowBtn 3 calls Btn_MailPanel, which sees 3, skips ResetBottomBtns and releases.
        if (CurShowBtn != 0)
        {
            switch (CurShowBtn)
            {
                case 2: Btn_MorePanel(); break;
                case 3: Btn_MailPanel(); break;
                case 4: Btn_ShopPanel(); break;
            }
            // Alliance (1) is not in the switch. It is released only while its flag is set and the
            // alliance scene is not showing.
            if (BtnAlliPressed && SceneMgr.Instance.Cur_Scene != Scene_Type.Scene_Alliance)
            {
                Btn_AlliPanel();
            }
        }

        // The scene button is lifted once here. A toggle above that closed an overlay has just
        // pressed it back, so it ends up lifted by exactly one offset.
        if (btn_Record != null)
        {
            BtnMoveDown(false, btn_Record.gameObject, BottomBtnMove);
        }

        CurShowBtn = 0;
    }

    /// <summary>
    /// isDown true adds dis to local y and false subtracts it, e.g. y 0 becomes 5 on a press and 0
    /// again on a release. The highlight child follows isDown. The label text and normal sprite
    /// change only when tag or pic is given.
    /// </summary>
    private void BtnMoveDown(bool isDown, GameObject btn, int dis, string tag = null, string pic = null)
    {
        Vector3 lPos = btn.transform.localPosition;
        lPos.y = !isDown ? lPos.y - dis : lPos.y + dis;
        btn.transform.localPosition = lPos;

        Transform HightLight = btn.transform.FindChild("spr_HighLight");
        if (HightLight != null)
        {
            HightLight.gameObject.SetActive(isDown);
        }

        if (tag != null)
        {
            btn.transform.FindChild("Label").GetComponent<UILabel>().text = tag;
        }

        if (pic != null)
        {
            btn.GetComponent<UIButton>().normalSprite = pic;
        }
    }
    #endregion

    #region timebar 进度条
    private void AddTimeBar(BarInfo bInfo)
    {
        // Clones the hidden BarItem template and wires its child widgets into a new mProgressBar.
        GameObject bar_GameObj = Instantiate(ProgressBarItem) as GameObject;
        mProgressBar mBar = bar_GameObj.AddComponent<mProgressBar>();

        mBar.Bar_TypePic = getElement<UISprite>(bar_GameObj.transform, "spr_Type");
        mBar._effect = getChild(bar_GameObj.transform, "btn_Function/Btn_FX001");
        if (mBar._effect)
        {
            mBar._effect.gameObject.SetActive(false);
        }
        mBar.Bar_Block = getElement<UISprite>(bar_GameObj.transform, "spr_Inner");
        mBar.Bar_Btn = getElement<UIButton>(bar_GameObj.transform, "btn_Function");
        mBar.Bar_SubText = getElement<UILabel>(bar_GameObj.transform, "Scroll/lbl_Content");
        mBar.Bar_MainText = getElement<UILabel>(bar_GameObj.transform, "Scroll/lbl_Time");
        // BarInfo and bar point at each other, so later handlers can reach the widget from the
        // queue data.
        bInfo.BarObj = mBar;

        mBar.CreatMainUITimeBar(BarMaxLength, bInfo);
        getChild(bar_GameObj.transform, "Scroll").gameObject.SetActive(true);

        // worldPositionStays false keeps the template's local layout under the grid.
        bar_GameObj.transform.SetParent(ProgressGrid.transform, false);
        RefreshBarPanel();

        // An unlock-land bar counts as busy only while it still runs (Seconds > 0 and PassSeds <
        // Seconds). Every other type is marked busy at once, and Add_GridBuildTips ignores types
        // outside its list.
        if (bInfo.Type == TimeQueueType.UnlockLand)
        {
            if (bInfo.Seconds > 0 && bInfo.PassSeds < bInfo.Seconds)
            {
                Add_GridBuildTips(bInfo.Type, 1);
            }
        }
        else
        {
            Add_GridBuildTips(bInfo.Type, 1);
        }
    }

    /// <summary>
    /// Re-feeds every bar of the current castle to the drop-down in the order DataMgr sorts them,
    /// then lets the panel re-layout. A null list changes nothing.
    /// </summary>
    private void RefreshBarPanel()
    {
        if (TimebarPanel != null)
        {
            List<mProgressBar> list = DataMgr.Instance.SortCityTimebar(DataMgr.CCastleGuid);
            if (list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    TimebarPanel.SetItem(list[i].gameObject);
                }
                TimebarPanel.RefreshPanel();
            }
        }
    }

    /// <summary>
    /// CloseTimeBar
    /// </summary>
    /// <param name="bar"></param>
    private void CloseTimeBar(mProgressBar bar)
    {
        // Finishing or cancelling construction changes which lands can be upgraded, so that state
        // is recomputed.
        if (bar.Bar_Value.Type == TimeQueueType.Building || bar.Bar_Value.Type == TimeQueueType.Delete_Build)
        {
            DataMgr.Instance.RefreshAllLandUpState();
        }
        Add_GridBuildTips(bar.Bar_Value.Type, 0);
        bar.Dispose();
        RefreshBarPanel();
    }

    /// <summary>
    /// Forces the bar to its full value and waits frame by frame until the bar reports BarDone, so
    /// notifications only fire after the fill animation.
    /// </summary>
    private IEnumerator TimeBarFinished(mProgressBar bar)
    {
        bar.Bar_Value.PassSeds = bar.Bar_Value.Seconds;
        bar.FinishMoveImmediately();

        while (!bar.Bar_Value.BarDone)
        {
            Log.D("wait");
            yield return null;
        }
        switch (bar.Bar_Value.Type)
        {
            case TimeQueueType.Building:
            {
                // The completion signal carries the bar id, and the free-speedup and alliance-help
                // effects are removed from that land.
                EventSysteam.Raise_WaitEventComplete_Handle(BuildCompleteType.Resp, 0,
                                                                (int)bar.Bar_Value.BarID);
                BarFinish_Building(bar);
                UIMgr.Instance.Remove_Build_FX(bar.Bar_Value.BuildInfo.LandID,"FXFree");
                UIMgr.Instance.Remove_Build_FX(bar.Bar_Value.BuildInfo.LandID, "FXFreeAlliance");
                break;
            }
            case TimeQueueType.Troop:
            {
                EventSysteam.Raise_TrainingComplete((int)bar.Bar_Value.BarID);
                BarFinish_Troop_Trap(bar);
                break;
            }
            case TimeQueueType.Trap:
            {
                BarFinish_Troop_Trap(bar);
                break;
            }
            case TimeQueueType.Equip:
            {
                break;
            }
            case TimeQueueType.Develop:
            {
                EventSysteam.Raise_WaitEventComplete_Handle(BuildCompleteType.Resp, 0,
                                                                (int)bar.Bar_Value.BarID);
                BarFinish_Develop(bar);
                // Research effects are removed from the highest-level institute.
                int landID = DataMgr.Instance.GetHighestLvBuild(BuildingType.btype_institute).LandID;
                UIMgr.Instance.Remove_Build_FX(landID, "FXFree");
                UIMgr.Instance.Remove_Build_FX(landID, "FXFreeAlliance");
                break;
            }
            case TimeQueueType.UnlockLand:
            {
                BarFinish_Unlockland(bar);
                EventSysteam.Raise_WaitEventComplete_Handle(BuildCompleteType.Resp, 0,
                                                                (int)bar.Bar_Value.BarID);
                break;
            }
            // Mission and equip bars need no extra work here. They still get the 212 and 433
            // events and BarFinished below.
            case TimeQueueType.Mission_Daily:
            case TimeQueueType.Mission_Allia:
            case TimeQueueType.Mission_VIP:
            {
                break;
            }
            case TimeQueueType.Recover_Trap:
            case TimeQueueType.Recover_Troop:
            {
                // Recovered troops clear the alliance help effect from every hospital of the
                // current castle.
                if (bar.Bar_Value.Type == TimeQueueType.Recover_Troop)
                {
                    List<CityBuildInfo> buildInfos = DataMgr.Instance.GetCityBuildListByType(DataMgr.CCastleGuid,
                                                                                             BuildingType.btype_hospital);
                    for (int i = 0; i < buildInfos.Count; i++)
                    {
                        UIMgr.Instance.Remove_Build_FX(buildInfos[i].LandID, "FXFreeAlliance");
                    }
                }
                BarFinish_Troop_Trap(bar);
                break;
            }
        }

        // The null checks let the per-type handlers above drop the bar data without these
        // dispatches failing.
        if (bar.Bar_Value != null)
        {
            EventMgr.Instance.DispatchEvent(new CoreEvent<BarInfo>(212,
                                                                   bar.Bar_Value));
        }

        if (bar.Bar_Value != null)
        {
            EventMgr.Instance.DispatchEvent<BarInfo>(new CoreEvent<BarInfo>(433,
                                                                            bar.Bar_Value));
        }


        bar.BarFinished();
    }

    private void BarFinish_Building(mProgressBar mbar)
    {
        NotifyInfo info = null;

        BarInfo bInfo = mbar.Bar_Value;
        CityBuildInfo buildInfo = bInfo.BuildInfo; ;

        // A demolished building is cleared and announced only while the city scene is showing.
        // Otherwise info stays null and is passed on as it is.
        if (buildInfo.State == buildState.destroy)
        {
            if (SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_City)
            {
                CitySceneMgr.Instance.ClearCityBuild(bInfo.CGuID, buildInfo.LandID);
                info = new NotifyInfo(NotifyPicture.Tips_Icon_Build_001, I18N.T("31"), mbar.Bar_SubText.text, true, NotifyPos.Middle);
            }
        }
        else
        {
            //建造和升级完成
            if (buildInfo.State == buildState.creating)
            {
                info = new NotifyInfo(NotifyPicture.Tips_Icon_Build_001, I18N.T("30"), mbar.Bar_SubText.text, true, NotifyPos.Middle);
            }
            else if (buildInfo.State == buildState.updating)
            {
                info = new NotifyInfo(NotifyPicture.Tips_Icon_Build_001, I18N.T("36"), mbar.Bar_SubText.text, true, NotifyPos.Middle);
            }
            // Creating and updating both end in the normal state. The city view and the building
            // bubbles refresh only when DataMgr accepts the update and the city is showing.
            buildInfo.State = buildState.normal;

            if(DataMgr.Instance.SetCityBuilding(bInfo.CGuID, buildInfo))
            {
                if(SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_City)
                {
                    CitySceneMgr.Instance.SetBuildingView(bInfo.CGuID, buildInfo.LandID);
                    CitySceneMgr.Instance.SetBuildLvUpEffect(buildInfo.BuildID, buildInfo.LandID);
                    City_Change_Check();
                }
            }
        }

        UIMgr.Instance.AddMainUINotify(info);
    }

    private void BarFinish_Troop_Trap(mProgressBar bar)
    {
        string title = string.Empty;
        // Both recovery types share the "37" title. Any other type gets an empty title.
        switch (bar.Bar_Value.Type)
        {
            case TimeQueueType.Troop:
                title = I18N.T("32");
                break;
            case TimeQueueType.Trap:
                title = I18N.T("33");
                break;
            case TimeQueueType.Recover_Troop:
                title = I18N.T("37");
                break;
            case TimeQueueType.Recover_Trap:
                title = I18N.T("37");
                break;
        }
        NotifyInfo info = new NotifyInfo(NotifyPicture.Null, title, bar.Bar_SubText.text);
        UIMgr.Instance.AddMainUINotify(info);

        EventMgr.Instance.DispatchEvent<BarInfo>(new CoreEvent<BarInfo>(200, bar.Bar_Value));
        EventMgr.Instance.DispatchEvent<BarInfo>(new CoreEvent<BarInfo>(238, bar.Bar_Value));
    }

    private void BarFinish_Unlockland(mProgressBar bar)
    {
        NotifyInfo info = new NotifyInfo(NotifyPicture.Null, I18N.T("38"), bar.Bar_SubText.text);
        UIMgr.Instance.AddMainUINotify(info);

        // The land is set to wait when found. SetLocklandTag is called with whatever lookup result
        // came back, including null.
        CityLandInfo landInfo = DataMgr.Instance.GetCityLandInfo(bar.Bar_Value.CGuID, bar.Bar_Value.LandInfo.LandID);
        if (landInfo != null)
        {
            landInfo.State = landState.wait;
        }
        UIMgr.Instance.SetLocklandTag(landInfo);

        EventMgr.Instance.DispatchEvent<BarInfo>(new CoreEvent<BarInfo>(220, bar.Bar_Value));
        Add_GridBuildTips(TimeQueueType.UnlockLand, 0);
    }

    private void BarFinish_Develop(mProgressBar bar)
    {
        NotifyInfo info = new NotifyInfo(NotifyPicture.Null, I18N.T("35"), bar.Bar_SubText.text);
        UIMgr.Instance.AddMainUINotify(info);

        CityTechInfo techInfo = bar.Bar_Value.TechInfo;
        // Mutates the TechInfo held by the bar: the level is raised by one and the research state
        // set to 1 before it is stored and broadcast on 233.
        techInfo.Level++;
        techInfo.ReseState = 1;

        DataMgr.Instance.TechMgr.AddTechInfo(techInfo);
        EventMgr.Instance.DispatchEvent<CityTechInfo>(new CoreEvent<CityTechInfo>(233, techInfo));
    }

    private void AddPopulationBar(uint cityId)
    {
        UserCastleInfo cityInfo = DataMgr.Instance.GetCastleInfoByGuid(cityId);
        string pop = ConfigMgr.Instance.getValue(cityInfo.Level, "reqpeople", "city_level");
        // Cities whose level config has no "reqpeople" value, or "0", get no population bar.
        if (pop != string.Empty && pop != "0")
        {
            BarInfo bInfo = new BarInfo(TimeQueueType.Population, cityId, cityId);
            DataMgr.Instance.AddCityTimeQueue(bInfo);
        }
    }

    private void ClearBarPanel()
    {
        if (ProgressGrid != null)
        {
            mProgressBar mBar = null; ;
            // Always takes child 0, so each Dispose is expected to take that child out of the
            // grid. The loop count is fixed at the starting child count.
            for (int i = 0, max = ProgressGrid.transform.childCount; i < max; ++i)
            {
                mBar = ProgressGrid.transform.GetChild(0).GetComponent<mProgressBar>();
                if (mBar != null)
                    mBar.Dispose();
            }
        }

        RefreshBarPanel();
    }

    /// <summary>
    /// Clears every bar, re-initialises the city view and dispatches the init-time-bar event, so
    /// bars are rebuilt from fresh queue data.
    /// </summary>
    public void RebuildBarPanel()
    {
        ClearBarPanel();
        CitySceneMgr.Instance.InitCityView(DataMgr.CCastleGuid);
        EventMgr.Instance.DispatchEvent(new CoreEvent<int>(ECoreEventType.EID_InitMainTimeBar, 0));
    }

    /// <summary>
    /// Returns the first grid child whose bar belongs to the given building id, or null when none
    /// matches.
    /// </summary>
    public Transform GetBuildBarPanel(int buildId)
    {
        Transform result = null;
        mProgressBar mBar = null;
        for (int i = 0, max = ProgressGrid.transform.childCount; i < max; ++i)
        {
            Transform t = ProgressGrid.transform.GetChild(i);
            mBar = t.GetComponent<mProgressBar>();
            if (mBar != null && mBar.Bar_Value != null && mBar.Bar_Value.BuildInfo != null
                     && mBar.Bar_Value.BuildInfo.BuildID == buildId)
            {
                return t;
            }
        }
        return result;
    }

    /// <summary>
    /// Stops timing and bar movement on every bar but leaves them in the grid.
    /// </summary>
    private void StopAllBar()
    {
        mProgressBar _bar = null;
        Transform barPanel = ProgressGrid.transform;
        for (int i = 0; i < barPanel.childCount; i++)
        {
            _bar = barPanel.GetChild(i).GetComponent<mProgressBar>();
            if (_bar != null)
            {
                _bar.StopCalculateTime();
                _bar.StopMoveBar();
            }
        }
    }
    #endregion

    /// <summary>
    /// _AddCount 1 marks the type busy and hides that building's idle bubble; any other value marks
    /// it idle and shows it. Example: adding a Troop bar stores 1, so the barracks "mainCity_z"
    /// bubble is hidden.
    /// </summary>
    private void Add_GridBuildTips(TimeQueueType _Type, int _AddCount)
    {
        if (_Type == TimeQueueType.Develop
            || _Type == TimeQueueType.Troop
            || _Type == TimeQueueType.Trap
            || _Type == TimeQueueType.UnlockLand
            || _Type == TimeQueueType.Equip
            )
        {
            bool isShow = true;
            Dic_Progress[_Type] = _AddCount;
            if (Dic_Progress[_Type] == 1) { isShow = false; }

            switch (_Type)
            {
                case TimeQueueType.Develop:
                    CitySceneMgr.Instance.Show_Effect_BuildType(BuildingType.btype_institute, "mainCity_z", isShow);
                    break;
                case TimeQueueType.Troop:
                    CitySceneMgr.Instance.Show_Effect_BuildType(BuildingType.btype_barracks, "mainCity_z", isShow);
                    break;
                case TimeQueueType.Trap:
                    CitySceneMgr.Instance.Show_Effect_BuildType(BuildingType.btype_armory, "mainCity_z", isShow);
                    break;
                case TimeQueueType.Equip:
                    CitySceneMgr.Instance.Show_Effect_BuildType(BuildingType.btype_hardware_store, "mainCity_z", isShow);
                    break;
                case TimeQueueType.UnlockLand:
                    {
                        // When unlocking goes idle, the land effect moves from the land tracked
                        // before to the land that can be unlocked now. When it becomes busy, the
                        // effect is only removed and the tracked id is kept.
                        if (isShow)
                        {
                            int t_Guid = CitySceneMgr.Instance.Get_Guid_Unlock_id();
                            if (m_Guid_UnlockLand_id != t_Guid && m_Guid_UnlockLand_id != 0) { UIMgr.Instance.Remove_Build_FX(m_Guid_UnlockLand_id, "Land_Fx"); }
                            m_Guid_UnlockLand_id = t_Guid;
                            if (m_Guid_UnlockLand_id != 0) { UIMgr.Instance.Add_Build_FX(m_Guid_UnlockLand_id, "Land_Fx"); }
                        }
                        else
                        {
                            if (m_Guid_UnlockLand_id != 0) { UIMgr.Instance.Remove_Build_FX(m_Guid_UnlockLand_id, "Land_Fx"); }
                        }
                        break;
                    }
            }
        }
    }

    //检测 天文台  军营 兵工厂  铁匠铺  是否泡泡显示 
    private void City_Change_Check()
    {
        // Re-applies the bubbles from Dic_Progress, then asks the server for troop and trap
        // recovery queues and the ranch free-refresh info.
        Check_ProgressBar();  //3.0重构需求
        Check_Unlock_Land();//3.1 UI相关 升级土地

        NetMgr.Instance.UINetCastleMsg.Send_ArmyInfo_Request(DataMgr.CCastleGuid, TimeQueueType.Recover_Troop);
        NetMgr.Instance.UINetCastleMsg.Send_ArmyInfo_Request(DataMgr.CCastleGuid, TimeQueueType.Recover_Trap);

        NetMgr.Instance.UIMsgActivity.Activity_Sign_Info_request(1); // 牧场 免费刷新时间获取
    }
    //3.0重构需求
    private void Check_ProgressBar()
    {
        // A type that is busy (> 0) hides its building bubble; a missing or idle type shows it.
        // Right after Clear_Cur_City_info all four bubbles show until bars are added again.
        if (Dic_Progress.ContainsKey(TimeQueueType.Develop) && Dic_Progress[TimeQueueType.Develop] > 0)
        {
            CitySceneMgr.Instance.Show_Effect_BuildType(BuildingType.btype_institute, "mainCity_z", false);
        }
        else
        {
            CitySceneMgr.Instance.Show_Effect_BuildType(BuildingType.btype_institute, "mainCity_z", true);
        }

        if (Dic_Progress.ContainsKey(TimeQueueType.Troop) && Dic_Progress[TimeQueueType.Troop] > 0)
        {
            CitySceneMgr.Instance.Show_Effect_BuildType(BuildingType.btype_barracks, "mainCity_z", false);
        }
        else
        {
            CitySceneMgr.Instance.Show_Effect_BuildType(BuildingType.btype_barracks, "mainCity_z", true);
        }

        if (Dic_Progress.ContainsKey(TimeQueueType.Trap) && Dic_Progress[TimeQueueType.Trap] > 0)
        {
            CitySceneMgr.Instance.Show_Effect_BuildType(BuildingType.btype_armory, "mainCity_z", false);
        }
        else
        {
            CitySceneMgr.Instance.Show_Effect_BuildType(BuildingType.btype_armory, "mainCity_z", true);
        }

        if (Dic_Progress.ContainsKey(TimeQueueType.Equip) && Dic_Progress[TimeQueueType.Equip] > 0)
        {
            CitySceneMgr.Instance.Show_Effect_BuildType(BuildingType.btype_hardware_store, "mainCity_z", false);
        }
        else
        {
            CitySceneMgr.Instance.Show_Effect_BuildType(BuildingType.btype_hardware_store, "mainCity_z", true);
        }
    }
    //3.1 UI相关 升级土地  
    private void Check_Unlock_Land()
    {

        // Both branches drop the effect from the tracked land. Only the idle branch picks the
        // current unlockable land and puts the effect there.
        if (Dic_Progress.ContainsKey(TimeQueueType.UnlockLand) && Dic_Progress[TimeQueueType.UnlockLand] > 0)
        {
            if (m_Guid_UnlockLand_id != 0) { UIMgr.Instance.Remove_Build_FX(m_Guid_UnlockLand_id, "Land_Fx"); }
        }
        else
        {
            if (m_Guid_UnlockLand_id != 0) { UIMgr.Instance.Remove_Build_FX(m_Guid_UnlockLand_id, "Land_Fx"); }
            m_Guid_UnlockLand_id = CitySceneMgr.Instance.Get_Guid_Unlock_id();
            if (m_Guid_UnlockLand_id != 0) { UIMgr.Instance.Add_Build_FX(m_Guid_UnlockLand_id, "Land_Fx"); }
        }
    }

    #region 任务方法
    private void Update_Task_Panel()
    {
        // A finished task takes priority and switches to reward mode with Icon2. Otherwise the
        // first open task is shown with Icon1.
        uint t_task_id = DataMgr.Instance.TaskMgr.FirstFinishedTask;
        if (t_task_id > 0)
        {
            m_Reward_Type = true;
            m_Task_Icon1.SetActive(false);
            m_Task_Icon2.SetActive(true);
        }
        else
        {
            m_Reward_Type = false;
            m_Task_Icon1.SetActive(true);
            m_Task_Icon2.SetActive(false);
            t_task_id = DataMgr.Instance.TaskMgr.GetFirstTask();
        }

        // With no task at all the hint is hidden and empire task 0 is requested from the server.
        if (t_task_id == 0)     // 没有任务
        {
            m_Task_Cont_Go.SetActive(false); //设置无主线任务。
            Log.ETag("task", "没有推荐任务,{0},name:{1}", t_task_id, m_Task_Cont_Go.name);
            NetMgr.Instance.UINetMsgTask.Empire_Task_request(0);
            return;
        }

        // The task id is stored as the object name; Btn_Onclik_Task_Tips parses it back on click.
        m_Task_Cont_Go.name = t_task_id.ToString();
        m_Task_Cont_Go.SetActive(true);

        // The localized task name goes through getStr with the values 36 and "...".
        m_Task_Cont.text = UnityEngineExtends.getStr(string.Format("{0}", I18N.T(ConfigMgr.Instance.getValue(t_task_id, "key_name", "task_empire"))), 36, "...");
    }

    private void Tween_GameObject_S0()
    {
        // Scales the hint back to full size in 0.5 s; the method below flattens its height to 0 in
        // the same time.
        iTween.ScaleTo(m_Task_Cont_Go, new Vector3(1f, 1f, 1f), 0.5f);
    }

    private void Tween_GameObject_S1()
    {
        iTween.ScaleTo(m_Task_Cont_Go, new Vector3(1f, 0f, 1f), 0.5f);
    }

    private void On_Task_Tween_Finished()
    {
        // Resets the scale to (0.1, 0, 1) and hides the hint.
        m_Task_Cont_Go.transform.localScale = new Vector3(0.1f, 0f, 1f);
        m_Task_Cont_Go.SetActive(false);
    }

    private void Update_Task_Id(CoreEvent<uint> e)
    {
        Update_Task_Panel();
    }

    private void Update_Task_Guide_MianMenu(CoreEvent<bool> e) { Show_Task_Guide(e.Data); }

    private void Bar_Guide_MianMenu(CoreEvent<TimeQueueType> e)
    {
        if (e.Data == TimeQueueType.None)
        {
            if (m_Guid_Hand != null) { m_Guid_Hand.SetActive(false); }
        }
        else
        {
            // Looks up a bar by the queue type's enum name, so this only works for bars whose
            // object carries that name.
            Transform Item_Parent = ProgressGrid.transform.FindChild(e.Data.ToString());
            if (Item_Parent != null)
            {
                if (m_Guid_Hand == null) {
                    // The hand is looked up the first time a bar guide is needed and cached after
                    // that.
                    m_Guid_Hand = getChild("GuidePanel/eff_Hand").gameObject;
                }
                m_Guid_Hand.transform.position = Item_Parent.position;
                // The hand is placed on the bar, then shifted 175 local units to the right with z
                // forced to 0.
                m_Guid_Hand.transform.localPosition = new Vector3(m_Guid_Hand.transform.localPosition.x+175f,m_Guid_Hand.transform.localPosition.y,0f);
                m_Guid_Hand.SetActive(true);
            }
        }
    }
    #endregion

    //各种级别的提示框...
    private void Show_Task_Guide(bool show)
    {
        if (show)
        {
            // Never shows while a tutorial or guide drama runs. It shows only up to
            // TaskMgr.High_Level. Guide_Hand_Show avoids toggling an object that is already in the
            // right state.
            if (GuideMgr.Instance.IsGuideing || GuideDramaMgr.IsGuideDramaing) { return; }
            if (!Guide_Hand_Show && DataMgr.Instance.UserData.Level <= DataMgr.Instance.TaskMgr.High_Level)
            {
                Guide_Hand_Show = true;
                m_Task_Guide_Hand.SetActive(true);
            }
        }
        else
        {
            if (Guide_Hand_Show)
            {
                Guide_Hand_Show = false;
                m_Task_Guide_Hand.SetActive(false);
            }
        }
    }

    #region reconnection

    private void ReConnect_TaskEvent(CoreEvent<int> e)
    {
        // After a reconnect, task, magic tower and league data are requested again.
        NetMgr.Instance.UINetMsgTask.ReConnect_TaskEvent();
        NetMgr.Instance.UINetMagicMsg.Self_magic_tower_info_request(DataMgr.CCastleGuid);
        NetMgr.Instance.UINetAlliaceMsg.Get_SelfLeagueinfo();
    }
    #endregion

    private void OnReflash_MailPanel(CoreEvent<bool> e)
    {
        // Releases the mail button and its state without closing any page.
        BtnMoveDown(false, Btn_Mail.gameObject, BottomBtnMove);
        BtnMailPressed = false;
        CurShowBtn = 0;
    }

    private void OnOpenCloudMask(CoreEvent<bool> e)
    {
        // Skipped during the first entry of a guide drama.
        if (GuideDramaMgr.IsGuideDramaing && GuideDramaAmendMgr.FirstEntry)
            return;

        On_Open_CloudMask(e.Data);
        // This local shadows the VIP snapshot field of the same name. The mask closes here after 1
        // s. When e.Data is true, the extra close that On_Open_CloudMask schedules for 2 s finds
        // isMasking false and returns.
        float time = notifyViewTime - 1;
        Invoke("On_Close_CloudMask", time);

        // True clears panels after 1 s and zooms the city camera in at 1.5 s; false centres the
        // kingdom view on the current castle.
        if (e.Data)
        {
            CitySceneMgr.Instance.ResetMainCamera();
            UIMgr.Instance.ClearUIPanel(time);
            Invoke("CamZoom", time + 0.5f);
        }
        else
        {
            KindomSceneMgr.Instance.ChangeCityPosView(DataMgr.CCastleGuid);
        }
    }

    private void OnInitMainUIBar(CoreEvent<int> e)
    {
        ClearBarPanel();
        DataMgr.Instance.ClearCityTimeQueue(DataMgr.CCastleGuid);
        UserCastleInfo cInfo = DataMgr.Instance.GetCurCastleInfo();
        // Castles below level 21 always get a population bar here. Recover_Popu is added when
        // population is below storage and the castle is in its normal state.
        if (cInfo.Level < 21)
        {
            BarInfo bInfo = new BarInfo(TimeQueueType.Population, cInfo.GUID, cInfo.GUID);
            DataMgr.Instance.AddCityTimeQueue(bInfo);
        }
        //加资源
        if (cInfo.Res_popu.CurrentNum < cInfo.Res_popu.StoreNum && cInfo.State == CastleState.Normal)
        {
            BarInfo cbInfo = new BarInfo(TimeQueueType.Recover_Popu, cInfo.GUID, cInfo.GUID);
            DataMgr.Instance.AddCityTimeQueue(cbInfo);
        }
        // Asks the server for the castle's time queues and for march info of every castle, which
        // fill the bars again.
        NetMgr.Instance.UINetCastleMsg.Send_GetTimeQueue_Request(DataMgr.CCastleGuid);

        for (int i = 0; i < DataMgr.Instance.CastlesInfo.Count; i++)
        {
            NetMgr.Instance.UINetCastleMsg.Send_GetCityMarchInfo_Request(DataMgr.Instance.CastlesInfo[i].GUID,
                                                                         (uint)eMarchState.None);
        }
    }

    private void OnChangeMap_Link(CoreEvent<Vctor3> e)
    {
        // The payload packs the king id in x and the target position in y and z. ChangeScence
        // toggles, so this goes to the kingdom only when the map button is not already pressed.
        Vctor3 Vc3 = e.Data;
        DataMgr.CKingID = (uint)Vc3.x;
        vec_tiaozhuan = new Vctor2(e.Data.y, e.Data.z);
        ChangeScence();
    }

    private void OnAddTimeBar(CoreEvent<BarInfo> e)
    {
        AddTimeBar(e.Data);
    }

    private void OnUpdatePopuBar(CoreEvent<int> e)
    {
        UserCastleInfo cInfo = DataMgr.Instance.GetCurCastleInfo();
        if (cInfo != null)
        {
            mProgressBar mBar = DataMgr.Instance.GetCityProgressBar(cInfo.GUID, TimeQueueType.Population,
                                                                    cInfo.GUID);
            if (mBar != null)
                mBar.UpdataPopuBar();

            //生产完成后加资源完成 这两个或者判断写得不好
            if (e.Data > 1 && cInfo.State == CastleState.Normal &&
                cInfo.Res_popu.CurrentNum < cInfo.Res_popu.StoreNum)
            {
                DataMgr.Instance.RemoveTimeQueue(DataMgr.CCastleGuid, TimeQueueType.Recover_Popu, DataMgr.CCastleGuid);
                BarInfo cbInfo = new BarInfo(TimeQueueType.Recover_Popu, cInfo.GUID, cInfo.GUID);
                DataMgr.Instance.AddCityTimeQueue(cbInfo);
            }
        }
    }

    //显隐警报按钮
    private void OnSetAlert2(CoreEvent<int> e)
    {
        if (e.Data == 1)
        {
            m_Alarm_Go.SetActive(true);
        }
        else
        {
            m_Alarm_Go.SetActive(false);
        }
    }
    //根据警报类型设置按钮状态
    private void OnSetAlert(CoreEvent<uint> e)
    {
        // Godwill arrival and start show the attack sprite with the red border. Retreat keeps the
        // sprite without the border. Activity alerts use the event sprite. Unlisted types change
        // nothing.
        switch (e.Data)
        {
            case (int)EAlertType.None:
                m_Alarm_Go.SetActive(false);
                break;

            case (int)EAlertType.GodwillArrive:
            case (int)EAlertType.GodwillStart:
                m_Alarm_Spr.spriteName = "Btn_laixijingbao";
                m_Alarm_Go.SetActive(true);
                m_Alarm_Bg.SetActive(true);
                break;

            case (int)EAlertType.GodwillRetreat:
                m_Alarm_Spr.spriteName = "Btn_laixijingbao";
                m_Alarm_Go.SetActive(true);
                m_Alarm_Bg.SetActive(false);
                break;

            case (int)EAlertType.ActOpenRemind:
            case (int)EAlertType.ActStart:

                m_Alarm_Spr.spriteName = "Btn_Huodong";
                m_Alarm_Go.SetActive(true);
                m_Alarm_Bg.SetActive(false);
                break;
        }
    }

   
    /// <summary>
    /// Without a league the count is hidden; with one it shows the total of league events. The war
    /// effect needs both a league and a war count above 0.
    /// </summary>
    private void Upadte_AllianceTips_Count()
    {
        if (_redPotAlliance != null)
        {
            if (DataMgr.Instance.LeagueData.SelfLeagueID == 0)
            {
                _redPotAlliance.Hide();
            }
            else
            {
                _redPotAlliance.SetNum(DataMgr.Instance.LeagueData.UserLeagueInfo.Get_Total_Event());
            }
        }
        if (DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueWar_Count > 0 && DataMgr.Instance.LeagueData.SelfLeagueID != 0)
        {
            FX_UIAlliance.gameObject.SetActive(true);
        }
        else
        {
            FX_UIAlliance.gameObject.SetActive(false);
        }
    }

    private void Upadte_Email_Count()
    {
        if (_redPotMail != null)
        {
            _redPotMail.SetNum(EmailDataMgr.Unread_Email_num);
        }
    }

    /// <summary>
    /// 任务中心数量=每日任务+VIP任务
    /// </summary>
    private void Upadte_Task_Count()
    {
        // Example: one finished empire task (1) + 2 daily + 0 alliance (no league) + 1 VIP (VIP
        // active) gives 4 on the task badge. The "more" badge also adds the two magic tip counts,
        // e.g. 4 + 1 + 0 = 5.
        int taskIsOld = (DataMgr.Instance.TaskMgr.FirstFinishedTask == 0) ? 0 : 1;
        int taskIsDaily = UIMoreMenu.GetTaskCount(TaskType.DailyTask);
        int taskIsAllian = (DataMgr.Instance.LeagueData.SelfLeagueID > 0) ? UIMoreMenu.GetTaskCount(TaskType.AllianceTask) : 0;
        int taskIsVip = ((DataMgr.Instance.UserData.VIPTime > 0) ? UIMoreMenu.GetTaskCount(TaskType.VipTask) : 0);

        int taskNum = taskIsOld + taskIsDaily + taskIsAllian + taskIsVip;
        Log.DTag("task", "帝国任务数:{0},日常任务数:{1},联盟任务数:{2},vip任务数:{3}", taskIsOld, taskIsDaily, taskIsAllian, taskIsVip);
        if (_redPotMore != null)
        {
            _redPotMore.SetNum(taskNum + DataMgr.Instance.TipsDataMgr.MagicPowerTipsNum + DataMgr.Instance.TipsDataMgr.MagicReadyTipsNum);
        }
        if (_redPotTask != null)
        {
            _redPotTask.SetNum(taskNum);
        }
    }

    private void OnUpdateAllianceCount(CoreEvent<int> e)
    {
        // Example: 2 time-help requests and 1 card-help request show "3"; 0 hides the button.
        int num = DataMgr.Instance.UserData.Alliance_TIME_HELP_NUM + DataMgr.Instance.UserData.Alliance_CARD_HELP_NUM;
        if (num > 0)
        {
            Btn_LeagueHelp.transform.FindChild("lbl_Num").GetComponent<UILabel>().text = num.ToString();
            Btn_LeagueHelp.gameObject.SetActive(true);
        }
        else
        {
            Btn_LeagueHelp.gameObject.SetActive(false);
        }
    }

    private void OnRefreProBarForLeague(CoreEvent<int> e)
    {
        OnRefreProBarLeague(TimeQueueType.Building, e.Data);
        OnRefreProBarLeague(TimeQueueType.Develop, e.Data);
        OnRefreProBarLeague(TimeQueueType.Recover_Troop, e.Data);

        // State 1 hides a visible help button. State 0 recounts it through OnUpdateAllianceCount,
        // using 397 only to build the event object.
        if (Btn_LeagueHelp && Btn_LeagueHelp.gameObject.activeInHierarchy && e.Data == 1)//发完联盟加速后不请求点allliancehelp协议  另外不会更新已经求助过的建筑条
        {
            Btn_LeagueHelp.gameObject.SetActive(false);
        }
        if (Btn_LeagueHelp && e.Data == 0)
        {
            OnUpdateAllianceCount(new CoreEvent<int>(397, 1));
        }
    }

    /// <summary>
    /// Relabels the button of every bar in the queue: one state switches it to league help, the
    /// other back to speed-up. Other states leave the bars unchanged.
    /// </summary>
    private void OnRefreProBarLeague(TimeQueueType queueType, int state)
    {
        TimeQueueData timeQueueData = DataMgr.Instance.GetCityTimeQueue(DataMgr.CCastleGuid, queueType);
        if (timeQueueData != null)
        {
            Dictionary<ulong, BarInfo> UIBars = timeQueueData.UIBars;
            if (UIBars != null)
            {
                foreach (BarInfo bInfo in UIBars.Values)
                {
                    if (bInfo != null)
                    {
                        if (bInfo.BarObj != null)
                        {
                            if (state == (int)league_help_state.Res_JoinBrother_HELP_Time)
                            {
                                bInfo.BarObj.BtnChangeToLeagueHelp();
                            }
                            else if (state == (int)league_help_state.Res_BrotherHelpUser_Time)
                            {
                                bInfo.BarObj.BtnChangeToSpeedup();
                            }
                        }
                    }
                }

            }
        }
    }

    private void OnStopAllBar(CoreEvent<bool> e)
    {
        StopAllBar();
    }

    private void OnSetBuffViewNum(CoreEvent<int> e)
    {
        SetBuffViewNum(e.Data);
    }

    private void OnSet_Magic_Debuff_Effect(CoreEvent<bool> e)
    {
        // The effect is toggled only when the requested state differs from the cached one.
        if (isShow_MagicDebuff != e.Data)
        {
            isShow_MagicDebuff = e.Data;
            getChild("Top/buff_View/btn_MagicBuff/DebuffEffect").gameObject.SetActive(e.Data);
        }

    }

    private void OnEnableBuffVewNum(CoreEvent<bool> e)
    {
        EnableBuffVewNum(e.Data);
    }

    private void OnPressBottomBtn(CoreEvent<int> e)
    {
        // Event numbering here is 1 map, 2 alliance, 3 more, 4 mail, 5 shop. It differs from
        // CurShowBtn, where alliance is 1 and the shop is 4.
        switch (e.Data)
        {
            case 1:
                Btn_ChangeMap();
                break;
            case 2:
                Btn_AlliPanel();
                break;
            case 3:
                Btn_MorePanel();
                break;
            case 4:
                Btn_MailPanel();
                break;
            case 5:
                Btn_ShopPanel();
                break;
        }
    }

    private void OnPressRestore()
    {
        // Releases all five buttons by one offset each, whatever their current state.
        BtnMoveDown(false, Btn_ToMapUI.gameObject, BottomBtnMove);
        BtnMoveDown(false, Btn_Alliance.gameObject, BottomBtnMove);
        BtnMoveDown(false, Btn_More.gameObject, BottomBtnMove);
        BtnMoveDown(false, Btn_Mail.gameObject, BottomBtnMove);
        BtnMoveDown(false, Btn_Mission.gameObject, BottomBtnMove);
    }

    private void MoveDownBottomBtn(CoreEvent<int> e)
    {
        // Uses the event numbering of OnPressBottomBtn without map. A toggle runs only while that
        // button is pressed, so this can only release.
        switch (e.Data)
        {
            case 2:
                if (BtnAlliPressed) { Btn_AlliPanel(); }
                break;

            case 3:
                if (BtnMorePressed) { Btn_MorePanel(); }
                break;

            case 4:
                if (BtnMailPressed) { Btn_MailPanel(); }
                break;

            case 5:
                if (BtnMisoPressed) { Btn_ShopPanel(); }
                break;
        }
    }

    private void ChangButtomDepth(CoreEvent<bool> e)
    {
        // Puts the bottom bar at the depth UIMgr currently reports.
        Bottom_Panel.depth = UIMgr.Instance.CurPanelDepth;
    }

    #region callback methods

    private void BtnEventOpenLeagueHelp()
    {
        // In help state 2 the new-card-help event is finished first. The state is passed on to the
        // help page either way.
        if (NetMgr.Instance.UINetAlliaceMsg.has_help_time == 2)
        {
            NetMgr.Instance.UINetCastleMsg.FinishEventRequest(proto.new_message.ATTR_MSG_TYPE.ATTR_TYPE_HAS_NEW_CARD_HELP);
        }
        UIMgr.Instance.Open(EUIPage.UI_AllianceHelp, NetMgr.Instance.UINetAlliaceMsg.has_help_time);
    }
    private void BtnEventOpenSystemOnLine()
    {
        // The reward window needs box data, so a missing box only logs a warning.
        if (TickMgr.Instance != null && TickMgr.Instance.onLineBox != null)
        {
            UIMgr.Instance.Open(EUIPage.UI_System_OnLine);
        }
        else
        {
            Log.W("BtnEventOpenSystemOnLine 宝箱数据为空 防错机制 不显示窗口");
        }
    }

    private void BtnEventCityView() { UIMgr.Instance.Open(EUIPage.UI_CityView); }

    private void BtnEventHeroView() { UIMgr.Instance.Open(EUIPage.UI_HeroList); }

    private void BtnEventHero()
    {
        npcTalk.gameObject.SetActive(true);
        // Adds the current depth to the bubble panel's depth, so each click raises it further.
        npcTalk.GetComponent<UIPanel>().depth += UIMgr.Instance.CurPanelDepth;
    }

    private void BtnEventGetHero(GameObject go)
    {
        uint heroID = 0;

        // Picks the hero with the highest heroID; >= lets a later hero win a tie. With no heroes
        // heroID stays 0 and CurrentHeroInfo keeps its previous value.
        foreach (HeroInfo heroInfo in HeroMgr.Instance.heroGroup)
        {
            if (heroInfo.heroID >= heroID)
            {
                HeroMgr.Instance.CurrentHeroInfo = heroInfo;
                heroID = heroInfo.heroID;
            }
        }
        HeroMgr.Instance.CurrentHeroID = heroID;
        HeroMgr.Instance.CurrentHeroName = HeroMgr.Instance.CurrentHeroInfo.heroName;

        // Opens the details page, closes the hero list and more menu, requests equipment and
        // properties for that hero, and finishes the new-hero event.
        UIMgr.Instance.Open(EUIPage.UI_HeroParticularInfo);
        UIMgr.Instance.Close(EUIPage.UI_HeroList);
        UIMgr.Instance.Close(EUIPage.UI_MoreMenu);
        HeroMgr.Instance.Send_c2s_get_hero_equip_request(HeroMgr.Instance.CurrentHeroID);
        HeroMgr.Instance.c2s_hero_property_request(heroID);
        NetMgr.Instance.UINetCastleMsg.FinishEventRequest(proto.new_message.ATTR_MSG_TYPE.ATTR_TYPE_HAS_NEW_HERO_EVENT);
    }
    private void BtnBuffNum_City()
    { UIMgr.Instance.Open(EUIPage.UI_BuffList, (int)BuffType.CityBuff); }

    private void BtnBuffNum_Magic()
    { UIMgr.Instance.Open(EUIPage.UI_BuffList, (int)BuffType.MagicBuff); }

    private void BtnStrangth_View()
    { UIMgr.Instance.Open(EUIPage.UI_PlayerInfo, DataMgr.Instance.UserData.UserID); }
    #endregion

    #region magic view

    private void OnUpdateMagicView(CoreEvent<int> e)
    {
        UserCastleInfo cInfo = DataMgr.Instance.GetCurCastleInfo();
        if (cInfo != null)
        {
            UpdateMagicView(cInfo);
        }
    }

    /// <summary>
    /// The bar is hidden when the store is 0 or empty. Example: store 100, current 50 gives ratio
    /// 0.5, and on a 200-wide sprite the cap widget becomes 100 wide.
    /// </summary>
    private void UpdateMagicView(UserCastleInfo cInfo)
    {
        if (cInfo.Res_magic.StoreNum == 0 || cInfo.Res_magic.CurrentNum == 0)
        {
            m_Magicbar_spr.gameObject.SetActive(false);
        }
        else if (m_Magicbar_spr != null)
        {
            // The full-power tip is set only when the ratio was below 1 before this update and the
            // store is now full, so it fires once per fill.
            if (propotion < 1.0f && cInfo.Res_magic.CurrentNum >= cInfo.Res_magic.StoreNum && cInfo.Res_magic.CurrentNum > 0)
            {
                DataMgr.Instance.TipsDataMgr.Set_magic_Power(1);
            }
            propotion = (float)cInfo.Res_magic.CurrentNum / cInfo.Res_magic.StoreNum;

            m_Magicbar_spr.GetComponent<UISprite>().fillAmount = propotion;
            m_Magicbar_spr.gameObject.SetActive(true);
            float length = m_Magicbar_spr.GetComponent<UISprite>().localSize.x * propotion;

            int len = (int)length;

            m_Magicbra_Top.GetComponent<UIWidget>().width = len;
        }
        // An open magic cards page is told to refresh through event 345.
        if (UIMgr.Instance.GetPage(EUIPage.UI_MagicCards) != null)
        {
            EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(345, true));
        }
    }
    #endregion

    #region UIFX
    private void OnShowMainUIFX(CoreEvent<List<UIFxInfo>> e)
    {
        if (e.Data != null)
            ShowMainUIFX(e.Data);
    }


    private void ShowMainUIFX(List<UIFxInfo> fxList)
    {
        // Effects play only while the city scene is showing.
        if (SceneMgr.Instance.Cur_Scene != Scene_Type.Scene_City)
        {
            return;
        }
        else
        {
            for (int i = 0; i < fxList.Count; i++)
            {
                ShowMainUIFX_AddPowerPopu(fxList[i]);
            }
        }
    }

    private void ShowMainUIFX_AddPowerPopu(UIFxInfo ufInfo)
    {
        // Entries without a position object are skipped. Otherwise the HUD text is added and the
        // effect starts at the object's screen position.
        if (ufInfo.posObj != null)
        {
            UIMgr.Instance.AddHUDText(ufInfo);
            Vector3 realPos = UIUsefulTool.GetScreenPos(CitySceneMgr.Instance.MainCamera, ufInfo.posObj.transform.position);
            switch (ufInfo.fxType)
            {
                case (int)eFxType.Fx_Popu:  //人口
                    UIFX_Popu.transform.localPosition = realPos;
                    UIFX_Popu.gameObject.SetActive(true);
                    UIFXPlay_Popu();
                    break;
                case (int)eFxType.Fx_Power:  //战力
                    UIFX_Power.transform.localPosition = realPos;
                    UIFX_Power.gameObject.SetActive(true);
                    UIFXPlay_Power();
                    break;
            }
        }
    }

    private void UIFXPlay_Power()
    {
        UIFX_Power.SetMaterialRenderQueue(3015);
        // Flies the power effect to (13, 510) in 0.4 s, pulses the strength label, and hides the
        // effect 0.3 s later.
        DOTween.To(() => { return UIFX_Power.transform.localPosition; }
                        , (x) => { UIFX_Power.transform.localPosition = x; }
                        , new Vector3(13f, 510f, 0), 0.4f).OnComplete(UIFXFinish_Power);
    }

    private void UIFXPlay_Popu()
    {
        BarInfo popuBar = DataMgr.Instance.GetCityTimeBarInfo(DataMgr.CCastleGuid, TimeQueueType.Population, DataMgr.CCastleGuid);
        // The population effect flies only when a population bar exists.
        if (popuBar != null && popuBar.BarObj != null)
        {
            // Uses the bar panel's first draw call queue + 2, so the effect draws above the bar it
            // lands on.
            int popuBarQueue = ProgressGrid.transform.parent.GetComponent<UIPanel>().drawCalls[0].renderQueue;
            UIFX_Popu.SetMaterialRenderQueue(popuBarQueue + 2);
            Vector3 p = UIUsefulTool.GetScreenPos(UIMgr.Instance.uiCamera, popuBar.BarObj.transform.position);
            DOTween.To(() => { return UIFX_Popu.transform.localPosition; }
                            , (x) => { UIFX_Popu.transform.localPosition = x; }
                            , p, 0.4f).OnComplete(UIFXFinish_Popu);
        }
    }

    private void UIFXFinish_Power()
    {
        UIFX_PowerText.ResetToBeginning();
        UIFX_PowerText.PlayForward();
        Invoke("CloseUIFX_Power", 0.3f);
    }

    private void UIFXFinish_Popu()
    {
        Invoke("CloseUIFX_Popu", 0.3f);
    }

    private void CloseUIFX_Power()
    {
        UIFX_Power.gameObject.SetActive(false);
    }

    private void CloseUIFX_Popu()
    {
        UIFX_Popu.gameObject.SetActive(false);
    }
    #endregion

    /// <summary>
    /// 告诉服务器我的缓存进度。
    /// </summary>
    private void SendCanLoadMap(uint flag)
    {
        // Serializes the guide flag into a protobuf request and sends it with no callback.
        c2s_currentguide_flag_request request = new c2s_currentguide_flag_request();
        request.flag = flag;

        byte[] temp = Serialize.GetProtocolBuffer(request);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_currentguide_flag_request, temp, null);
    }

    #region OnInintChat
    private void OnInintChat()
    {
        ChartCont01 = getElement<ChatLabel>("Chat/BlockArea/lbl_Content01");
        ChartCont02 = getElement<ChatLabel>("Chat/BlockArea/lbl_Content02");
        ChartCont03 = getElement<ChatLabel>("Chat/BlockArea/lbl_Content03");
        ChartCont04 = getElement<ChatLabel>("Chat/BlockArea/lbl_Content04");
        face = getElement<Transform>("Chat/BlockArea/face");
        chartType = new Dictionary<Transform, Vector3>();
        kingDonFalg = getElement<Transform>("Chat/spr_ChanWorld");
        allianFalg = getElement<Transform>("Chat/spr_ChanAllian");
        // The original flag positions are saved so the channel switch can swap them and swap them
        // back.
        chartType.Add(kingDonFalg, kingDonFalg.localPosition);
        chartType.Add(allianFalg, allianFalg.localPosition);

        // Label positions are read 0.1 s later, after the layout has placed the labels.
        TimerMgr.Instance.AddTimer(() =>
        {
            chartDict.Add(ChartCont01, ChartCont01.transform.localPosition);
            chartDict.Add(ChartCont02, ChartCont02.transform.localPosition);
            chartDict.Add(ChartCont03, ChartCont03.transform.localPosition);
            chartDict.Add(ChartCont04, ChartCont04.transform.localPosition);

            return false;
        }, 0.1f);

        UIEventListener.Get(getElement<Transform>("Chat").gameObject).onClick = go =>
        {
            UIMgr.Instance.Open(EUIPage.UI_ChatSystem);
        };

        // Dragging the chat strip switches channels, and a tap opens the full chat.
        UIEventListener.Get(getElement<Transform>("Chat").gameObject).onDrag = SwitchChatType;
    }

    private void SwitchChatType(GameObject go, Vector2 delta)
    {
        // A drag of more than 10 to the right goes from alliance to kingdom. A drag of more than
        // 10 to the left goes from kingdom to alliance, and only when the player belongs to a
        // league.
        if (delta.x > 10 && (ChatSytemData.Instance.chatType == ChatMessageType.Alliance))
        {
            ChatSytemData.Instance.chatType = ChatMessageType.Kingdom;
            SwitchChatType(new CoreDialogEvent<ChatMessageType>(400, ChatMessageType.Kingdom));
        }
        if (delta.x < -10 && DataMgr.Instance.UserData.LeagueID > 0 && (ChatSytemData.Instance.chatType == ChatMessageType.Kingdom))
        {
            ChatSytemData.Instance.chatType = ChatMessageType.Alliance;
            SwitchChatType(new CoreDialogEvent<ChatMessageType>(400, ChatMessageType.Alliance));
        }
    }

    private void SwitchChatType(CoreEvent<ChatMessageType> chatMessageType)
    {
        // Alliance swaps the two flags' saved positions; kingdom restores each to its own.
        switch (chatMessageType.Data)
        {
            case ChatMessageType.Alliance:
                kingDonFalg.localPosition = chartType[allianFalg];
                allianFalg.localPosition = chartType[kingDonFalg];
                break;
            case ChatMessageType.Kingdom:
                allianFalg.localPosition = chartType[allianFalg];
                kingDonFalg.localPosition = chartType[kingDonFalg];
                break;
        }

        List<ChatSytemData.ChatMessageDetails> functionNames = null;
        functionNames = ChatSytemData.Instance.ChatMessageList.FindAll(x => x.chatType == chatMessageType.Data);
        // Only the last two messages of the chosen channel are kept before they are redrawn.
        if (functionNames.Count > 2)
        {
            functionNames.RemoveRange(0, functionNames.Count - 2);
        }
        ResetPosition(functionNames);
    }

    void OnUpChatInfo(CoreEvent<List<ChatSytemData.ChatMessageDetails>> e)
    {
        List<ChatSytemData.ChatMessageDetails> list = e.Data;
        // Ignored while an animation runs (upDateChat false), when empty, or when the messages
        // belong to the other channel.
        if (list == null || !ChatSytemData.Instance.upDateChat || list.Count <= 0)
            return;

        if (list[0].chatType != ChatSytemData.Instance.chatType)
            return;

        ChatSytemData.Instance.upDateChat = false;
        ChartCont03.CleanFace();
        ChartCont04.CleanFace();
        bool addColorUtil = false;
        bool addColorUtil1 = false;
        // Slots 1–2 are visible and 3–4 are staging rows. With one message, the new text goes into
        // slot 3 and three rows scroll; afterwards slot 1 gets the old slot 2 text and slot 2 the
        // new text. With two messages, list[1] ends in slot 1 and list[0] in slot 2.
        switch (list.Count)
        {
            case 1:
                string dataInfo = UpChatInfo(list[0], out addColorUtil);
                ChartCont03.ShowEmotionLabel(dataInfo, face.gameObject);
                ShowString(ChartCont03, addColorUtil);
                // The old slot 2 text keeps its link colour flag, which is detected from its
                // leading "[4485ff]" tag.
                ChatInfoAnimator(3, ChartCont02.text, dataInfo, ChartCont02.text.StartsWith("[4485ff]"), addColorUtil);
                break;
            case 2:
                string dataInfo01 = UpChatInfo(list[0], out addColorUtil);
                ChartCont04.ShowEmotionLabel(dataInfo01, face.gameObject);
                ShowString(ChartCont04, addColorUtil);

                string dataInfo02 = UpChatInfo(list[1], out addColorUtil1);
                ChartCont03.ShowEmotionLabel(dataInfo02, face.gameObject);
                ShowString(ChartCont03, addColorUtil1);

                ChatInfoAnimator(4, dataInfo02, dataInfo01, addColorUtil, addColorUtil1);
                break;
        }
        // Messages shown here are removed from the shared queue; ResetPosition replays whatever
        // arrived in the meantime.
        if (ChatSytemData.Instance.chatList != null)
        {
            ChatSytemData.Instance.chatList.Clear();
        }
    }

    private void ChatInfoAnimator(int count, string chatInfoOne, string chatInfoTwo, bool addColorOne, bool addColorTwo)
    {
        Dictionary<UILabel, Vector3>.Enumerator enumerator = chartDict.GetEnumerator();

        int index = 1;
        while (enumerator.MoveNext())
        {
            if (index <= count)
            {
                KeyValuePair<UILabel, Vector3> chatTemp = enumerator.Current;
                // The first count labels move up by (height + 10) × (count − 2): one row for 3,
                // two for 4. Example: 30 px labels with count 4 move 80 up, starting 0.2 s apart,
                // each over 1.2 s.
                chatTemp.Key.transform.DOLocalMoveY(enumerator.Current.Key.transform.localPosition.y + (enumerator.Current.Key.localSize.y + 10) * (count - 2), 1.2f).SetEase(Ease.Linear).SetDelay(index * 0.2f);
                if (index == count)
                {
                    KeyValuePair<UILabel, Vector3> chatTemp2 = enumerator.Current;
                    // The last label gets a second identical tween that carries the callback, so
                    // the new texts are placed after the final label stops.
                    chatTemp2.Key.transform.DOLocalMoveY(enumerator.Current.Key.transform.localPosition.y + (enumerator.Current.Key.localSize.y + 10) * (count - 2), 1.2f).SetEase(Ease.Linear).SetDelay(index * 0.2f).OnComplete(() =>
                    {
                        ChartCont01.CleanFace();
                        ChartCont02.CleanFace();
                        ShowTwoChat(chatInfoOne, chatInfoTwo, addColorOne, addColorTwo);
                    });
                }
            }
            ++index;
        }
    }

    /// <summary>
    /// Writes the final two lines into the visible slots, then snaps every label back.
    /// </summary>
    private void ShowTwoChat(string chatInfoOne, string chatInfoTwo, bool addColorOne, bool addColorTwo)
    {
        ChartCont02.text = string.Empty;
        ChartCont01.text = string.Empty;
        ChartCont01.ShowEmotionLabel(chatInfoOne, face.gameObject);
        ChartCont02.ShowEmotionLabel(chatInfoTwo, face.gameObject);
        ShowString(ChartCont01, addColorOne);
        ShowString(ChartCont02, addColorTwo);
        ResetPosition();
    }

    /// <summary>
    /// Restores the saved positions, clears the staging rows and allows updates again. Only the
    /// newest two queued messages are kept and replayed through OnUpChatInfo.
    /// </summary>
    private void ResetPosition()
    {
        foreach (KeyValuePair<UILabel, Vector3> chatTemp in chartDict)
        {
            chatTemp.Key.transform.localPosition = chatTemp.Value;
        }
        ChartCont03.text = string.Empty;
        ChartCont04.text = string.Empty;

        ChatSytemData.Instance.upDateChat = true;

        if (ChatSytemData.Instance.chatList.Count > 2)
        {
            ChatSytemData.Instance.chatList.RemoveRange(0, ChatSytemData.Instance.chatList.Count - 2);
        }
        if (ChatSytemData.Instance.chatList.Count > 0)
        {
            OnUpChatInfo(new CoreEvent<List<ChatSytemData.ChatMessageDetails>>(362, ChatSytemData.Instance.chatList));
        }
    }

    // just for show one item with name 
    private void ResetPosition(List<ChatSytemData.ChatMessageDetails> detailses)
    {
        // Clears all four labels, shows the newest message in slot 2 and, when there are two, the
        // older one in slot 1.
        foreach (KeyValuePair<UILabel, Vector3> chatTemp in chartDict)
        {
            chatTemp.Key.transform.localPosition = chatTemp.Value;
            chatTemp.Key.text = string.Empty;
        }

        if (detailses == null || detailses.Count <= 0)
            return;

        ChatSytemData.ChatMessageDetails lastChatMessageDetails = detailses[detailses.Count - 1];

        bool addColorUtil;
        string dataInfo = UpChatInfo(lastChatMessageDetails, out addColorUtil);
        ChartCont02.ShowEmotionLabel(dataInfo, face.gameObject);
        ShowString(ChartCont02, addColorUtil);

        if (detailses.Count > 1)
        {
            lastChatMessageDetails = detailses[0];
            dataInfo = UpChatInfo(lastChatMessageDetails, out addColorUtil);
            ChartCont01.ShowEmotionLabel(dataInfo, face.gameObject);
            ShowString(ChartCont01, addColorUtil);
        }
    }

    private string UpChatInfo(ChatSytemData.ChatMessageDetails details, out bool addColor)
    {
        // Builds "[VIP part](flag)name:" followed by the text with newlines removed. Example: VIP
        // level 3 active, league flag "ABC", name "Player", text "hi" gives "[FFE91B](" + vip_name
        // with 3 + ")[-](ABC)Player:hi".
        string dataInfo = details.chatInfo;
        dataInfo = dataInfo.Replace("\n", string.Empty);
        string newChat = string.Format("{0}{1}{2}:",
                                       (details.vip_level > 0) && details.isActiveVip ? string.Format("[FFE91B]({0})[-]", string.Format(I18N.T("vip_name"), details.vip_level)) : string.Empty,
                                       !string.IsNullOrEmpty(details.league_flag) ? string.Format("({0})", details.league_flag) : string.Empty,
                                       details.role_name);
        string chatFlag = string.Empty;
        addColor = false;

        // A JSON object with a known flag type becomes the flag text with "^" removed, followed by
        // its custom content underlined in blue; addColor is then true.
        if (JsonMapper.IsJson(dataInfo))
        {
            JsonData dataAsJson = JsonMapper.ToObject(dataInfo);
            if (dataAsJson.IsObject)
            {
                ChatSytemData.ChatFlag flag = ChatSytemData.Instance.GetChatFalg(dataAsJson);
                chatFlag = flag.flagContent.Replace("^", string.Empty);
                if (flag.flagType != ChatFlagType.None)
                {
                    dataInfo = string.Format("{0}[4485ff][u]{1}[-][/u]", chatFlag, flag.customContent);
                    addColor = true;
                }
            }
        }
        dataInfo = string.Format("{0}{1}", newChat, dataInfo);
        return dataInfo;
    }

    private void ShowString(UILabel parat, bool addColor)
    {
        // addColor is not used; only the label clamping runs.
        UIUsefulTool.DisposeLabelClamp(parat);
    }

    /// <summary>
    /// Weighs each character as 1.8 for Chinese and 1 otherwise, counting the flag first. When the
    /// total passes label width / 11.25, a run of dots is inserted at that index. Example: a
    /// 225-wide label gives a limit of 20.
    /// </summary>
    private string AddString(string info, string flag)
    {
        if (string.IsNullOrEmpty(info))
            return string.Empty;

        float chatCount = 0; //记录扫到的汉字个数
        foreach (char character in flag)
        {
            chatCount += HasChinese(character.ToString());
        }
        int addSignIndex = 0; //记录需要添加 ~~ 符合的位置
        float length = ChartCont01.localSize.x / 11.25f;
        foreach (char character in info)
        {
            chatCount += HasChinese(character.ToString()); //判断是否是汉字
            if (chatCount > length)
            {
                info = info.Insert(addSignIndex, "...........................");
                break;
            }
            ++addSignIndex;
        }
        return info;
    }

    //判断是否含有中文
    public float HasChinese(string str)
    {
        // Each call here passes one character, so the result is 1.8 for a character in
        // U+4E00–U+9FA5 and 1 for anything else.
        return Regex.IsMatch(str, @"[\u4e00-\u9fa5]") ? str.Length * 1.8f : str.Length;
    }

    #endregion

    void Set_btn_PayActiv_State(CoreEvent<int> _state)
    {
        // The first-purchase button shows in the states its click handles (1 and 2).
        Btn_PayActiv_State = _state.Data;
        m_Spr_btn_PayActiv.gameObject.SetActive(Btn_PayActiv_State == 1 || Btn_PayActiv_State == 2);
    }


    private void Btn_btn_PayActiv()
    {
        // States 1 and 2 send the same first-recharge request; other states do nothing.
        switch (Btn_PayActiv_State)
        {
            case 1:
                NetMgr.Instance.UIMsgActivity.First_Recharge_Info_request((int)activity_Type.AT_FIRST_RECHARGE);
                break;
            case 2:
                NetMgr.Instance.UIMsgActivity.First_Recharge_Info_request((int)activity_Type.AT_FIRST_RECHARGE);
                break;
        }
    }

    void Btn_m_Alarm_Btn(GameObject ob)
    {
        UIMgr.Instance.Open(EUIPage.UI_Recon_Pasiva_Info);
    }

    void ClickBtnWorldBoss(GameObject ob)
    {
        UIMgr.Instance.Open(EUIPage.UI_World_Boss);
    }

    //点击任务
    private void Btn_Onclik_OpenTask(GameObject go)
    {
        UIMgr.Instance.Open(EUIPage.UI_TaskEnter);
    }

    private void Btn_Onclik_Task_Tips(GameObject go)//跳转到指定任务界面。
    {
        uint task_id = 0;
        // The id comes from the hint's object name set in Update_Task_Panel. A name that is not a
        // number logs and returns before the button is disabled.
        if (!uint.TryParse(go.name, out task_id))
        {
            Log.ETag("task", "推荐任务id异常:{0}", go.name);
            return;
        }

        m_Task_Btn.isEnabled = false;

        // The button stays disabled until Enabel_Task_Guid_Btn runs. Any re-enable still pending
        // from an earlier click is cancelled, so it cannot fire early.
        CancelInvoke("Enabel_Task_Guid_Btn");
        if (task_id == 0)
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("task_18"));
            UIMgr.Instance.Open(EUIPage.UI_TaskEmpire);//跳转到大界面
            Invoke("Enabel_Task_Guid_Btn", 0.5f);
            return;
        }
        // Reward mode claims the reward and re-enables after 0.5 s. Otherwise the guide to the
        // task target runs and the button stays locked for 1.5 s.
        if (m_Reward_Type)//领取奖励
        {
            NetMgr.Instance.UINetMsgTask.Get_Task_Reward_request(task_id);
            Invoke("Enabel_Task_Guid_Btn", 0.5f);
        }
        else
        {
            TaskGuideMgr.Instance.Task_Guid_ByID(task_id);//引导到点击相应的建筑或者界面。
            Invoke("Enabel_Task_Guid_Btn", 1.5f);
        }
    }

    private void Enabel_Task_Guid_Btn() { m_Task_Btn.isEnabled = true; }

    // 点击资源的相应时间
    private void Btn_ShowResPanel(string btnName) { UIMgr.Instance.Open(EUIPage.UI_ResourseList, btnName); }

    private void UpPlayerHeadIco()
    {
        // The avatar icon comes from the avatar table entry for the player's HeadID.
        string Pic_name = FGetTableValue.Get_Player_Avatar_Info((uint)DataMgr.Instance.UserData.HeadID, "icon");
        Log.DTag("player", "函数名：UpPlayerHeadIco,头像名:{0}", Pic_name);
        spr_Head.GetComponent<UIButton>().normalSprite = Pic_name;//头像显示
    }

    void UpdateMainBtn(bool arg)
    {
        // Any exception is swallowed, so a call before InitFields or without the buttons has no
        // effect.
        try
        {
            getElement<UIButton>(BuffView.transform, "btn_CityBuff").enabled = arg;
            getElement<UIButton>(BuffView.transform, "btn_MagicBuff").enabled = arg;
        }
        catch
        { }
    }

    /// <summary>
    /// 服务器响应处理,攻城服数据处理更新界面
    /// </summary>
    /// <param name="mp"></param>
    private void OnServerResp(MessagePacket mp)
    {
        if (mp == null)
            return;

        // S2C_WORLDBOSS_STATE_MSG_ID
        if (mp.protocolID == (int)message_id.s2c_WorldBoss_State_response)
        {
            TickMgr.Instance.WorldBossStateResponse = Serialize.Gamelogic_Deserialize<s2c_WorldBoss_State_response>(mp.buffer);
            // State 0 clears the label, 1 shows the time until start, and any other state shows
            // the running text.
            if (TickMgr.Instance.WorldBossStateResponse.state == 0)//世界boss活动结束
            {
                lblWorldBoss.text = string.Empty;
            }
            else if (TickMgr.Instance.WorldBossStateResponse.state == 1)//世界boss活动准备
            {
                lblWorldBoss.text = UIUsefulTool.FormatTimeStr(TickMgr.Instance.WorldBossStateResponse.left_time);
            }
            else//世界boss活动开启
            {
                lblWorldBoss.text = I18N.T("world_boss_12");
            }

            // Activity_center  添加活动数据
            var configTable = ConfigMgr.Instance.getTable("activity_center");
            // Each reply whose boss id is a key of "activity_center" adds its data to the activity
            // list again.
            if (configTable.ContainsKey(TickMgr.Instance.WorldBossStateResponse.bossID.ToString()))
            {
                //性能待优化 world-boss  上层UI每次打开 添加世界服boos活动数据到page
                var result = new LimitActivitiesInfo();
                result.activities_id = (uint)TickMgr.Instance.WorldBossStateResponse.bossID;
                result.activities_tate = TickMgr.Instance.WorldBossStateResponse.state;
                result.activities_life_time = TickMgr.Instance.WorldBossStateResponse.left_time;
                result.activities_score = (uint)TickMgr.Instance.WorldBossStateResponse.score;
                LimitActivitiesData.Instance.AddActivitiesInfo(result);
            }
        }
    }

    void Update()
    {
        UIData page = UIMgr.Instance.GetPage(EUIPage.UI_Kingdom);
        // While the kingdom page is visible, the bar scroll view is placed one depth above it,
        // once per visible period.
        if (page != null && page.UIGo.activeSelf)
        {
            if (!hasRetSetDepth)
            {
                scrollView.depth = page.UIGo.GetComponent<UIPanel>().depth + 1;
                hasRetSetDepth = true;
            }
        }
        else
        {
            hasRetSetDepth = false;
        }

        if (TickMgr.Instance && TickMgr.Instance.WorldBossStateResponse != null
             && (TickMgr.Instance.WorldBossStateResponse.state == 1  //世界boss活动准备
             || TickMgr.Instance.WorldBossStateResponse.state == 2))//世界boss活动开启
        {
            // The boss button shows only in the kingdom scene while state is 1 or 2.
            if (m_btn_WorldBoss)
                m_btn_WorldBoss.gameObject.SetActive(SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_KingDom);
            if (TickMgr.Instance.WorldBossStateResponse.left_time > 0)
            {
                _durBoss += Time.deltaTime;
                // The accumulator resets to 0 rather than subtracting 1, so the leftover fraction
                // is dropped. Example: frames of 0.4 s reach 1.2 before a tick, which makes each
                // tick 1.2 s apart.
                if (_durBoss > 1)
                {
                    _durBoss = 0;
                    TickMgr.Instance.WorldBossStateResponse.left_time -= 1;
                    if (TickMgr.Instance.WorldBossStateResponse.state == 1)
                    {
                        // Green while preparing, red while running.
                        lblWorldBoss.text = "[00F600]" + UIUsefulTool.FormatTimeStr(TickMgr.Instance.WorldBossStateResponse.left_time) + "[-]";
                    }
                    else
                    {
                        lblWorldBoss.text = "[FF2200]" + UIUsefulTool.FormatTimeStr(TickMgr.Instance.WorldBossStateResponse.left_time) + "[-]";
                    }
                }
            }
        }
        else
        {//世界boss活动结束
            // State 0 hides the button; with no reply yet nothing changes.
            if (TickMgr.Instance.WorldBossStateResponse != null && TickMgr.Instance.WorldBossStateResponse.state == 0)
            {
                if (m_btn_WorldBoss)
                    m_btn_WorldBoss.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 每隔1秒刷新一次  
    /// </summary>
    private void OnlineTick()
    {
        // The join-alliance button is checked on every tick.
        ShowBtnAddAlliance();

        if (TickMgr.Instance.onLineBox != null)
        {
            // While time is left, the countdown button shows and the ready button hides. At 0 or
            // below nothing changes until OnLineOver.
            if (TickMgr.Instance.onLineBox.left_time > 0)
            {
                if (!Btn_OnLine.gameObject.activeSelf)
                {
                    Btn_OnLine.gameObject.SetActive(true);
                }
                if (Btn_OnLine2.gameObject.activeSelf)
                {
                    Btn_OnLine2.gameObject.SetActive(false);
                }

                onLine_Time.text = UIUsefulTool.FormatTimeStr(TickMgr.Instance.onLineBox.left_time);
                onLine_Time2.text = string.Empty;
            }
        }
        else
        {
            Log.W("UIMainMenu OnlineTick 为空");
        }
    }
    private void ShowBtnAddAlliance()
    {
        // Once the player has joined an alliance, the whole container of the join button is
        // destroyed and the field set to null, so this happens once. Before that the button is
        // kept visible.
        if (DataMgr.Instance.UserData.HadJoinAlliance && BtnAddAlliance)
        {
            DestroyImmediate(BtnAddAlliance.transform.parent.gameObject);
            BtnAddAlliance = null;
        }
        else if (BtnAddAlliance)
        {
            BtnAddAlliance.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// 在线奖励的时间完了　就改变状态
    /// </summary>
    private void OnLineOver()
    {
        ShowBtnAddAlliance();

        // Acts only when left_time is exactly 0: the ready button shows with the "dragon_gift_7"
        // text.
        if (TickMgr.Instance.onLineBox != null && TickMgr.Instance.onLineBox.left_time == 0)
        {
            if (Btn_OnLine.gameObject.activeSelf)
            {
                Btn_OnLine.gameObject.SetActive(false);
            }
            if (!Btn_OnLine2.gameObject.activeSelf)
            {
                Btn_OnLine2.gameObject.SetActive(true);
            }
            onLine_Time2.text = I18N.T("dragon_gift_7");
            onLine_Time.text = string.Empty;
        }
    }
    private void SetBottomPartInfo(CoreEvent<Dictionary<int, attr_info>> e)
    {
        Dictionary<int, attr_info> battleAttrUpdateInfo = e.Data;
        if (battleAttrUpdateInfo != null)
        {
            // Only the battle point entry is used; it updates the stored power and its label.
            int userPowerKey = (int)EBattleAttrType.EBTLUSERBATTLEPOINT;
            if (battleAttrUpdateInfo.ContainsKey(userPowerKey))
            {
                attr_info info = battleAttrUpdateInfo[userPowerKey];
                DataMgr.Instance.UpdateUserPower(info.int64value);
                getElement<UILabel>(HidePartail.transform, "Strength/lbl_Num").text =
                    DataMgr.Instance.UserData.Power.ToString("N0");
            }
        }
    }
    private void Enter_Game_Show(CoreEvent<bool> e)
    {
        // During a guide drama, entering the game toggles to the map at once.
        if (GuideDramaAmendMgr.Is_GuideDAing)
        {
            Btn_ChangeMap();
        }

        // The BtnBg sizes are overwritten by the "bg" sprite two lines later, so the final values
        // come from "bg". Scale is width / 640, e.g. 720 gives 1.125.
        Constants.Screen_Weight = Bottom.transform.FindChild("BtnBg").GetComponent<UISprite>().width;
        Constants.Screen_Height = Bottom.transform.FindChild("BtnBg").GetComponent<UISprite>().height;
        Constants.Screen_Weight = getElement<UISprite>("bg").width;
        Constants.Screen_Height = getElement<UISprite>("bg").height;
        Constants.Screen_Scale = Constants.Screen_Weight / 640f;

        Invoke("Enter_Show_Fun", notifyViewTime - 0.5f);

        ResourceMgr.Instance.LoadFlagAssets();


    }

    /// <summary>
    /// Invoked by name 1.5 s after entry. Requests chat history, fills the task hint, shows the
    /// guide hand for low levels and asks for first-recharge info once the level requirement is
    /// met.
    /// </summary>
    protected void Enter_Show_Fun()
    {
        ChatSytemData.Instance.Send_Chat_History_Request(0);
        Log.DTag("task", "Enter_Show_Fun->Update_Task_Panel");
        Update_Task_Panel();
        // The hint is made visible here even when Update_Task_Panel hid it for having no task.
        m_Task_Cont_Go.SetActive(true);
        if (DataMgr.Instance.UserData.Level <= DataMgr.Instance.TaskMgr.High_Level)
        {
            Show_Task_Guide(true);
        }

        // 首充按钮
        if (DataMgr.Instance.UserData.Level >= NetMgr.Instance.UIMsgActivity.FirstChargeLevelNeed)
        {
            NetMgr.Instance.UIMsgActivity.First_Recharge_Info_request(0);
        }
    }

    private void Change_Top_State(CoreEvent<bool> e)
    {
        if (e.Data)
        {
            // True moves the whole top bar to y -2000, out of view; false puts it back at the
            // origin.
            Top.transform.localPosition = new Vector3(0, -2000, 0);
        }
        else
        {
            Top.transform.localPosition = new Vector3(0, 0, 0);
        }
    }

    private void OnRefresh_MainMenu(CoreEvent<int> e)
    {
        // 0 account, 1 castle level, 2 race flag, 3 resources, 4 food float. Other values do
        // nothing.
        switch (e.Data)
        {
            case 0:
                RefreshAccountView();
                break;
            case 1:
                RefreshCastleLv();
                break;
            case 2:
                RefreshCastleRaceFlag();
                break;
            case 3:
                RefreshCastleResInfo();
                break;
            case 4:
                RefreshOutFood();
                break;

        }
    }

    private void OpenCloudMask(CoreEvent<bool> e)
    {
        // Skipped during the first entry of a guide drama, like OnOpenCloudMask.
        if (GuideDramaMgr.IsGuideDramaing && GuideDramaAmendMgr.FirstEntry)
            return;

        On_Open_CloudMask(e.Data);
    }

    private void CorEvent_CloseMask(CoreEvent<bool> e)
    {
        On_Close_CloudMask();
    }

    private void OnRefresh_RedPot(CoreEvent<bool> e)
    {
        if (RedPot)
        {
            // The red dot is shown exactly while the player has no league; the counts and war
            // effect are refreshed too.
            RedPot.gameObject.SetActive(DataMgr.Instance.LeagueData.SelfLeagueID == 0);

            Upadte_AllianceTips_Count();
        }
    }

    private void Set_Main_Btn_Num_State(CoreEvent<EButton> e)
    {
        switch (e.Data)
        {
            case EButton.BtnAlliance:
                Upadte_AllianceTips_Count();
                break;
            case EButton.BtnMail:
                Upadte_Email_Count();
                break;
            case EButton.BtnMore:
                Upadte_Task_Count();
                break;
        }
    }
    private void OnUserAttrChanged(CoreEvent<attr_info> e)
    {
        attr_info attri = e.Data;
        // Completing the liveness guide shows the button. Existing click handlers are cleared
        // before rebinding, so only one handler stays attached.
        if (attri.fieldType == (int)EFieldType.Guide_flag && attri.int32value == (int)new_guide._c_Game_LiveNess)
        {//新手完成引导-开启了活跃度功能
            btnLiveNess.gameObject.SetActive(true);
            btnLiveNess.onClick.Clear();
            setButtonClickEvent(btnLiveNess, this, "ClickLiveNessBtn");
        }
    }
    /// <summary>
    /// Each list is scanned in order and stops at the first entry that needs more than the current
    /// value, so the lists are expected to be sorted by NeedNum. Example: active 60, needs 30, 60,
    /// 90 and only 30 claimed: 60 is claimable, so the result is true.
    /// </summary>
    private bool CanGetLiveNess(UILiveNessMeditor data)
    {
        bool canGet = false;
        List<DailyTaskInfo> Lst = data.SortedDailyTask;
        for (int i = 0; i < Lst.Count; i++)
        {
            if (Lst[i].NeedNum <= data.ActiveValue)
            {
                if (!data.DayRewardList.Contains(Lst[i].Id))
                {
                    canGet = true;
                    break;
                }
            }
            else
                break;
        }
        if (!canGet)
        {
            List<DailyTaskInfo> LstFund = data.SortedDailyTaskFund;
            for (int i = 0; i < LstFund.Count; i++)
            {
                if (LstFund[i].NeedNum <= data.CumulativeValue)
                {
                    if (!data.CumulativeReward.Contains(LstFund[i].Id))
                    {
                        canGet = true;
                        break;
                    }
                }
                else
                    break;
            }
        }
        return canGet;
    }
    private void OnLiveNessChanged(CoreEvent<UILiveNessMeditor> arg)
    {
        Log.DTag("liveness", "OnLiveNessChanged");
        // Below level 5 neither liveness button changes.
        if (DataMgr.Instance.UserData.Level < 5)
        {
            Log.DTag("liveness", "玩家等级小于5级");
            return;
        }
        bool canGet = CanGetLiveNess(arg.Data);
        // Exactly one button shows: the second one when a reward can be claimed.
        btnLiveNess.gameObject.SetActive(!canGet);
        btnLiveNess2.gameObject.SetActive(canGet);
    }
    /// <summary>
    /// 监听城建土地 有新的土地开启  刷新可解锁图标特效状态
    /// </summary>
    /// <param name="e"></param>
    private void OnCityLandStateChanged(CoreEvent<bool> e)
    {
        Check_Unlock_Land();
    }

    private void UpActivitScoreState(CoreEvent<int> e)
    {
        // Below level 5 the activity button is always hidden.
        if (DataMgr.Instance.UserData.Level < 5)
        {
            LimitActiveBtn.gameObject.SetActive(false);
            return;
        }

        Transform tip = LimitActiveBtn.transform.Find("redTips");
        // Init shows the button with the red tip, sign-in shows it without the tip, rank hides it.
        // Other states change nothing.
        switch (e.Data)
        {
            case (int)activities_state.TYPE_INIT_ACTIVITIES:
                tip.gameObject.SetActive(true);
                LimitActiveBtn.gameObject.SetActive(true);
                break;
            case (int)activities_state.IsSign:
                tip.gameObject.SetActive(false);
                LimitActiveBtn.gameObject.SetActive(true);
                break;
            case (int)activities_state.IsRank:
                LimitActiveBtn.gameObject.SetActive(false);
                break;
        }
    }

    private void ChangMap_Event(CoreEvent<bool> e)
    {
        // OnChangeMap runs by name one second after the event.
        Invoke("OnChangeMap", notifyViewTime - 1);
    }

    private void City_Change_Check_Event(CoreEvent<bool> e)
    {
        City_Change_Check();
    }

    private void Clear_Cur_City_info(CoreEvent<bool> e)
    {

        // After this, Check_ProgressBar treats every type as idle until bars are added again.
        Dic_Progress.Clear();
    }

    private void OnCloseTimeBar(CoreEvent<mProgressBar> e)
    {
        if (e.Data != null)
        {
            CloseTimeBar(e.Data);
        }
    }

    private void OnTimeBarFinished(CoreEvent<mProgressBar> e)
    {
        if (e.Data != null)
        {
            // The coroutine runs on this component, so it depends on this object staying active
            // until the bar is done.
            StartCoroutine(TimeBarFinished(e.Data));
        }
    }

    public void OnCityLoadDone2(CoreEvent<int> e)
    {
        StartCoroutine(Check_RebuildBarPanel());
    }

    /// <summary>
    /// Polls every 0.1 s until afterFillContent marks the page open, rebuilds once, then
    /// unregisters 701. If 701 fires more than once before the page opens, each call starts its own
    /// wait and each rebuilds.
    /// </summary>
    private IEnumerator Check_RebuildBarPanel()
    {

        while (!m_page_opened)
        {
            yield return new WaitForSeconds(0.1f);
        }
        RebuildBarPanel();
        EventMgr.Instance.RemoveEventListener<int>(701, OnCityLoadDone2);
    }
}
