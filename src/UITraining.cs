/*
 * Runs the barracks or trap-workshop screen: it lists the configured units that pass its menu and
 * race filters, lets the player pick one, sizes a train order against resources, queue and trap
 * limits, sends train or dismiss requests, and shows the running queue bar. fillContent resolves
 * the widget tree, reads the troop or trap mode and the task id from the open data, and fills the
 * unit tables, which also builds ArmyList; only after that does it build the model carousel from
 * ArmyList. Picking a unit runs Btn_ItemOnClick, ShowTrainingPanel, SetArmyModelView and then
 * UpdateInfo, which rebuilds the training or unlock view and the detail view for SelArmyID. The
 * count input and the slider rewrite each other, clamped to finallyResult for training or
 * SelArmyMaxNum for dismissing. Server replies arrive as EventMgr events; the SendData listeners
 * are added per request and removed on the first reply.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UITraining : UIBase
{
    private readonly string UIAssetName = "TrainingUI";

    /// <summary>
    /// Passed as the bar length to mProgressBar.CreatFlowTimeBar for the running queue bar.
    /// </summary>
    private const int MaxBarlenght = 459;
    /// <summary>
    /// Total width shared among the resource cost cells: SetTrainingPanel sets each cell width to
    /// this divided by the number of costed resources, so 3 resources give 565 / 3 = 188 with
    /// integer division.
    /// </summary>
    private const int ResGridMaxWidth = 565;

    private UILabel InfoPanTitle;//景点面板ultilabel组件

    private GameObject InfoPanTrain;//部队面板
    private UITable Table_Nor;
    private UITable Table_Spe;
    private UIScrollView TroopScrollView;
    private GameObject InfoPanTrap;//陷阱面板
    private UIScrollView TrapScrollView;
    private UITable Table_Trap; //陷阱table
    private UILabel lbl_DetailBtn;
    private GameObject Btn_Detail;

    /// <summary>
    /// Prototype list entry. FillItemTable writes the TItem_* child widgets on it and then clones
    /// it once per unit, so whatever the template holds at clone time is what the clone shows.
    /// </summary>
    private GameObject TroItem;//表格中的一个子元素
    private UILabel TItem_ID;//子元素兵种ID
    private UISprite TItem_Pic;//子元素兵种图片
    private UILabel TItem_Name;//子元素兵种名称
    private UILabel TItem_Num;//子元素兵种数量
    private GameObject TItem_NoRes;//显示资源不足图片
    private GameObject TItem_Unlock;//显示未开启状态
    private UISprite TItem_Rank;
    private UIToggle norToggle;
    private UIToggle speToggle;

    private GameObject IsTrainingPan;//正在训练面板
    /// <summary>
    /// Added at runtime in InitFields as a component on the ProgressBar node; its Bar_Value is
    /// compared in TimeBarFinish to decide whether the finished bar is the one on screen.
    /// </summary>
    private mProgressBar TrainingBar;//cocos进度条
    private UILabel Bar_ArmyName;//训练中说明
    private UIButton TraingBtnSpeed;

    private GameObject TrainingPanel;//训练面板

    private Transform resInfo;
    
    private UIButton Btn_TrainReturn;
    private UILabel TraPan_Name;//兵种名字显示
    private UILabel TraPan_CurNum;//兵种数量显示

    /// <summary>
    /// Prototype cost cell. SetTrainingPanel writes the Res_* labels on it and then clones it into
    /// ResGrid once per costed resource.
    /// </summary>
    private GameObject ResItem;//资源表格item
    private UISprite Res_Pic;//资源图片
    private UILabel Res_CurNum;//当前可造兵数量
    private UILabel Res_MaxNum;//当前“资源”存量
    private UILabel Res_PerNum;//制造该兵需要的对应“资源”数量
    private UIGrid ResGrid;//资源item表格
    private UISlider ResSlider;//造兵滑块
    private UIButton Btn_Train;//训练按钮
    private UIButton Btn_GoDetail;//当前列表任务按钮
    private UIButton Btn_GoTraining;//前往任务详细
    private UIInput Input_TrainNum;

    private UILabel BtnTrain_Time;//训练按钮上时间
    private UIButton Btn_AViewLeft;//模型便捷按钮
    private UIButton Btn_AViewRight;//模型便捷按钮
    /// <summary>
    /// Prototype for a carousel page. InitArmyModelList clones it once per ArmyList entry and
    /// enables only the child named "pic" plus the unit's atlas value.
    /// </summary>
    private Transform TrapModelPic;//模型model
    private UIGrid PicGrid;
    /// <summary>
    /// Centers the carousel on a page. Its onFinished goes to OnCenterChildFinished, which reads
    /// the centered page's sibling index back into CurAmryIndex and SelArmyID.
    /// </summary>
    private UICenterOnChild CenterChild;
    private UIAnchor An_MD_Left;
    private UIAnchor An_MD_Rigth;

    #region ArmyDetail 详细信息
    //详细兵书面板
    private GameObject ArmyDetailPanel;
    private UIButton Btn_DetailReturn;
    private Transform An_Data_Group;
    private UIGrid An_Data_Grid;
    private UIAnchor An_AD_Left;
    private UIAnchor An_AD_Right;
    private UISlider An_AD_Silder;
    private UIInput Input_FireNum;
    private UIButton Btn_Fire;
    private UILabel Label_info;//解锁建筑介绍
    #endregion

    #region 未解锁界面
    //兵种未解锁界面
    private Transform UnLockResInfo;
    private UIScrollView UnlockScrollView;//解锁建筑列表面板
    private UIGrid UnlockScrollViewGrid;//滑动面板下的列表
    /// <summary>
    /// Prototype unlock-condition row. ItemFillInfo writes the Unlock* widgets on it and then
    /// clones it into UnlockScrollViewGrid.
    /// </summary>
    private Transform UnlockResListItem;//建筑列表中的item
    private UISprite UnlockItemSprRes;//item里面左边的提示条件工厂图片
    private UILabel UnlockItemlblNum;//item里面左边的提示条件需求工厂等级
    private UILabel UnlockItemlblName;//item滴蜡谏边的提示条件工厂名称
    private UISprite UnlockItemsprYorN;//item里面右边的提示条件圆或叉
    private UIButton UnlockItembtnGet;//点击去前往建筑
    #endregion
    private Vector2 strPoint;
    private Vector2 endPoint;
    private bool isLeft;//true=向左滑动 false=向右滑动


    /// <summary>
    /// The single queue entry shown in the "is training" panel. PrepareItemViewPanel takes it only
    /// when the queue holds exactly one bar; otherwise it keeps its earlier value.
    /// </summary>
    private BarInfo TrainbarInfo;

    /// <summary>
    /// Unit ids in config key order for every entry FillItemTable listed, locked or not. The
    /// carousel is built in the same order, so a page's sibling index equals its ArmyList index.
    /// </summary>
    private List<int> ArmyList = new List<int>();

    /// <summary>
    /// The cloned list entries, named by unit id. Show_Guide_item searches them for the task id.
    /// </summary>
    private List<GameObject> list_items = new List<GameObject>();//建立的item

    /// <summary>
    /// Maps a unit id to its carousel page so CenterOn can target it. On a duplicate id only the
    /// first page is kept, and an error is logged.
    /// </summary>
    private readonly Dictionary<int, Transform> _dicArmyNodel = new Dictionary<int, Transform>();
    //现在的操作兵种ID
    private int SelArmyID;
    /// <summary>
    /// 最终值
    /// </summary>
    private int finallyResult;
    /// <summary>
    /// The castle's current count of the selected unit, set in ShowResInfo. It is the upper bound
    /// for the dismiss slider and input, and SetDetailInfo binds its value at that moment into the
    /// slider handler.
    /// </summary>
    private int SelArmyMaxNum;
    /// <summary>
    /// The five resource column names in the fight_arms config. They also serve as keys for
    /// UserCastleInfo.GetResNum, so cost checks and stock reads use the same strings.
    /// </summary>
    private string[] ResString = { "food", "wood", "stone", "iron", "sliver" };

    private Vector3 PushPos;
    private Vector3 ReleasePos;
    /// <summary>
    /// CurAmryIndex indexes ArmyList for the page on screen; MaxAmryIndex is ArmyList.Count - 1 and
    /// marks the last page.
    /// </summary>
    private int CurAmryIndex;
    private int MaxAmryIndex;

    /// <summary>
    /// The per-unit build time read from the config "bulidtime". CreatSpeed and ExpendSpeed below
    /// are bonuses in ten-thousandths, set by the SpeedUpChange event and used by
    /// ResSliderOnChange; while they stay 0, time and cost are unscaled.
    /// </summary>
    private float PreCreatSpeed = 0;
    /// <summary>
    /// 训练速度
    /// </summary>
    private int CreatSpeed = 0;
    /// <summary>
    /// 物品消耗速度
    /// </summary>
    private int ExpendSpeed = 0;

    private int m_Task_id;
    /// <summary>
    /// Static and public, so it keeps its value between openings; fillContent sets it from the open
    /// data each time before anything reads it.
    /// </summary>
    public static bool isTroopMenu = true;//是否显示兵种界面true 陷进界面false

    /// <summary>
    /// Set true by NguiDisableInput(false) when jumping to the technology page. BtnExcute waits
    /// while it stays true.
    /// </summary>
    public static bool trainToJump = false;
    /// <summary>
    /// Set by FillItemTable to match the menu it built; SetTrainingPanel uses it to decide whether
    /// the trap capacity limit applies.
    /// </summary>
    private bool IsTrapPanel;
    /// <summary>
    /// The UICamera taken from UICamera.eventHandler, cached on the first call so input can later
    /// be turned back on through the same component.
    /// </summary>
    private UICamera currUiCamera;

    /// <summary>
    /// The back action closes only the training sub-panel when it is open, by running the return
    /// button's own handlers (CloseTraining); otherwise it closes the whole screen.
    /// </summary>
    public override void ClickReturnBack()
    {
        if (TrainingPanel.active)
        {
            EventDelegate.Execute(Btn_TrainReturn.onClick);
        }
        else
        {
            OnClosePanel(null);
        }
    }

    /// <summary>
    /// Requests the "TrainingUI" prefab from the "ui.ab" bundle, with onLoadRes as the callback.
    /// </summary>
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    /// <summary>
    /// These three listeners live as long as the screen. The SendData listeners are added per
    /// request in Btn_SendTrainMsg and Btn_SendFireMsg instead.
    /// </summary>
    protected override void addEventListener()
    {

        EventMgr.Instance.AddEventListener<AddSpeedData>(ECoreEventType.SpeedUpChange, OnFillPage);
        EventMgr.Instance.AddEventListener<BarInfo>(ECoreEventType.FinishCallback, TimeBarFinish);
        EventMgr.Instance.AddEventListener<int>(ECoreEventType.MaxBar, OnRefreshProgressBar);
    }

    /// <summary>
    /// The order here matters: InitFields must resolve widgets first, and PrepareItemViewPanel
    /// fills ArmyList, which InitArmyModelList reads at the end to build the carousel.
    /// </summary>
    protected override void fillContent()
    {
        InitFields();
        // The open data is a Vctor2: x equal to 1 selects the trap menu and any other value the
        // troop menu, while y is the guided task id, with 0 meaning no task.
        var a = new Vctor2(0, 0);
        a = (Vctor2)m_Data;
        if (a.x == 1)
        {
            isTroopMenu = false;
        }
        else { isTroopMenu = true; }
        m_Task_id = a.y;
        // Builds the queue bar and the unit tables for the chosen menu. It returns early, leaving
        // ArmyList empty, when there is no current castle.
        PrepareItemViewPanel();
        if (armygather.Instance != null) { armygather.Instance.DontUptateMatrix = true; }
        // Asks the server for the castle's army data for the matching queue type; the reply path
        // is handled by other listeners.
        NetMgr.Instance.UINetCastleMsg.Send_ArmyInfo_Request(
            DataMgr.CCastleGuid, isTroopMenu ? TimeQueueType.Troop : TimeQueueType.Trap);
        An_MD_Left.uiCamera = UIMgr.Instance.uiCamera;
        An_MD_Rigth.uiCamera = UIMgr.Instance.uiCamera;

        An_AD_Left.uiCamera = UIMgr.Instance.uiCamera;
        An_AD_Right.uiCamera = UIMgr.Instance.uiCamera;
        // Must run after PrepareItemViewPanel, because it clones one carousel page per ArmyList
        // entry.
        InitArmyModelList();
    }

    protected override void removeEventListener()
    {

        EventMgr.Instance.RemoveEventListener<AddSpeedData>(ECoreEventType.SpeedUpChange, OnFillPage);
        EventMgr.Instance.RemoveEventListener<BarInfo>(ECoreEventType.FinishCallback, TimeBarFinish);
        EventMgr.Instance.RemoveEventListener<int>(ECoreEventType.MaxBar, OnRefreshProgressBar);
        // The SendData listeners are removed here as well, in case the screen closes before a
        // train or dismiss reply arrives.
        EventMgr.Instance.RemoveEventListener<bool>(ECoreEventType.SendData, MsgFireNet);
        EventMgr.Instance.RemoveEventListener<bool>(ECoreEventType.SendData, MsgTrainNet);
    }
    
    /// <summary>
    /// Runs after the content is filled, so the list_items that Show_Guide_item searches already
    /// exist.
    /// </summary>
    protected override void afterFillContent()
    {
        if (m_Task_id != 0)
        {
            Show_Guide_item();
        }

        if (!isTroopMenu)
        {
            // The trap tutorial starts only in the trap menu, when the trap queue is empty and no
            // task is being guided; otherwise the guide's configured subGuide value is saved as
            // triggered.
            if (DataMgr.Instance.GetCurCastleInfo().GetTimeQueue(TimeQueueType.Trap).UIBars.Count == 0 && m_Task_id == 0)
            {
                GuideConstants.Start("1301", 91301);
            }
            else
            {
                GuideMgr.Instance.SaveTriggerGuide(uint.Parse(
                    ConfigMgr.Instance.getValue(1301, "subGuide", "player_guide")));
            }
        }
    }

    /// <summary>
    /// Releases the widget references, resets the extended camera the carousel uses, and then lets
    /// the base class finish.
    /// </summary>
    public override void Dispose()
    {
        Btn_Detail = null;

        InfoPanTitle = null;
        InfoPanTrain = null;
        Table_Nor = null;
        Table_Spe = null;
        InfoPanTrap = null;
        Table_Trap = null;
        lbl_DetailBtn = null;

        TroItem = null;
        TItem_ID = null;
        TItem_Pic = null;
        TItem_Name = null;
        TItem_Num = null;
        TItem_NoRes = null;
        TItem_Unlock = null;
        TItem_Rank = null;

        IsTrainingPan = null;
        TrainingBar = null;
        TraingBtnSpeed = null;

        PicGrid = null;

        TrainingPanel = null;
        TraPan_Name = null;
        TraPan_CurNum = null;
        ResItem = null;
        Res_Pic = null;
        Res_CurNum = null;
        Res_MaxNum = null;
        Res_PerNum = null;
        ResGrid = null;
        Btn_Train = null;
        BtnTrain_Time = null;
        Btn_AViewLeft = null;
        Btn_AViewRight = null;
        TrapModelPic = null;
        An_MD_Left = null;
        An_MD_Rigth = null;

        ArmyDetailPanel = null;
        An_AD_Left = null;
        An_AD_Right = null;
        An_AD_Silder = null;
        Input_FireNum = null;

        list_items = null;
        ArmyList = null;

        UIMgr.Instance.SetExtendCameraOn(false, false);
        UIMgr.Instance.ResetExtendCam();

        base.Dispose();
    }

    /// <summary>
    /// Resolves every widget by its path under the loaded prefab, so renaming a node in the prefab
    /// breaks the matching lookup. Several handlers are bound with EventDelegate(this,
    /// "MethodName"), which finds the method by its name string, so renaming those methods also
    /// breaks the binding.
    /// </summary>
    private void InitFields()
    {
        InfoPanTitle = getElement<UILabel>("Top/lbl_Title");
        InfoPanTrain = getChild("Mid/InfoPan_Train").gameObject;
        Table_Nor = getElement<UITable>(InfoPanTrain.transform, "PanelBg/TypeView/Normal/table");
        Table_Spe = getElement<UITable>(InfoPanTrain.transform, "PanelBg/TypeView/Special/table");
        TroopScrollView = getElement<UIScrollView>(InfoPanTrain.transform, "PanelBg/TypeView");
        InfoPanTrap = getChild("Mid/InfoPan_Trap").gameObject;

        TrapScrollView = getElement<UIScrollView>(InfoPanTrap.transform, "PanelBg/TypeView");
        Table_Trap = getElement<UITable>(InfoPanTrap.transform, "PanelBg/TypeView/Normal/table");
        lbl_DetailBtn = getElement<UILabel>("Mid/Btn_Detail/Label");
        Label_info = getElement<UILabel>("Mid/Training/ResInfo/frame/Label_info");
        Btn_Detail = getChild("Mid/Btn_Detail").gameObject;
        // Opens the reserve-service screen, flagged as coming from training.
        UIEventListener.Get(Btn_Detail).onClick = Btn_DetailFunc;
        norToggle = InfoPanTrain.transform.Find("Btn_Nor").GetComponent<UIToggle>();
        speToggle = InfoPanTrain.transform.Find("Btn_Spe").GetComponent<UIToggle>();

        TroItem = getChild("Mid/TroopItem").gameObject;
        TItem_ID = getElement<UILabel>("Mid/TroopItem/lbl_ID");
        TItem_Pic = getElement<UISprite>("Mid/TroopItem/Pic");
        TItem_Name = getElement<UILabel>("Mid/TroopItem/lbl_Name");
        TItem_Num = getElement<UILabel>("Mid/TroopItem/lbl_Num");
        TItem_NoRes = getChild("Mid/TroopItem/NoRes").gameObject;
        TItem_Unlock = getChild("Mid/TroopItem/Unlock").gameObject;
        TItem_Rank = getElement<UISprite>("Mid/TroopItem/grade");

        UnLockResInfo = getElement<Transform>("Mid/Training/UnlockResInfo");
        UnlockScrollView = getElement<UIScrollView>(UnLockResInfo.transform, "ScrollView");
        UnlockScrollViewGrid = getElement<UIGrid>(UnlockScrollView.transform, "Grid");
        UnlockResListItem = getElement<Transform>(UnLockResInfo.transform, "ResListItem");
        UnlockItemSprRes = getElement<UISprite>(UnlockResListItem.transform, "spr_Res");
        UnlockItemlblNum = getElement<UILabel>(UnlockResListItem.transform, "lbl_Num");
        UnlockItemlblName = getElement<UILabel>(UnlockResListItem.transform, "lbl_Name");
        UnlockItemsprYorN = getElement<UISprite>(UnlockResListItem.transform, "rightside/spr_YorN");
        UnlockItembtnGet = getElement<UIButton>(UnlockResListItem.transform, "rightside/btn_Get");
        getElement<UILabel>(UnlockItembtnGet.transform, "lbl_Name").text = I18N.T("btn_city_20");

        IsTrainingPan = getChild("Mid/IsTraining").gameObject;
        // Adds the mProgressBar component at runtime and hands it the inner sprite and the time
        // label it will drive.
        TrainingBar = getChild(IsTrainingPan.transform, "ProgressBar").gameObject.AddComponent<mProgressBar>();
        TrainingBar.Bar_Block = getElement<UISprite>("Mid/IsTraining/ProgressBar/spr_BarInner");
        TrainingBar.Bar_MainText = getElement<UILabel>("Mid/IsTraining/ProgressBar/lbl_Time");
        Bar_ArmyName = getElement<UILabel>(IsTrainingPan.transform, "ProgressBar/lbl_ArmyName");
        TraingBtnSpeed = getElement<UIButton>(IsTrainingPan.transform, "Btn_Speed");

        TrainingPanel = getChild("Mid/Training").gameObject;
        Btn_TrainReturn = getElement<UIButton>("Mid/Training/Btn_Return");
        TraPan_Name = getElement<UILabel>("Mid/Training/FrontPanel/lbl_Name");
        TraPan_CurNum = getElement<UILabel>("Mid/Training/FrontPanel/lbl_CurNum");

        resInfo = getChild("Mid/Training/ResInfo");

        ResItem = getChild("Mid/Training/ResInfo/ResItem").gameObject;
        Res_Pic = getElement<UISprite>(ResItem.transform, "spr_Pic");
        Res_CurNum = getElement<UILabel>(ResItem.transform, "lbl_CurNum");
        Res_MaxNum = getElement<UILabel>(ResItem.transform, "lbl_MaxNum");
        Res_PerNum = getElement<UILabel>(ResItem.transform, "lbl_PerNum");
        ResGrid = getElement<UIGrid>("Mid/Training/ResInfo/GirdRoot/ResGrid");

        ResSlider = getElement<UISlider>("Mid/Training/ResInfo/NumSlider");
        // ResSliderOnChange runs on every slider value change, including changes made from code
        // such as ResSlider.value = 0.
        var v_OnDragFinished = new EventDelegate(this, "ResSliderOnChange");
        ResSlider.onChange.Add(v_OnDragFinished);

        Btn_Train = getElement<UIButton>("Mid/Training/ResInfo/Btn_Train");
        Btn_GoDetail = getElement<UIButton>("Mid/Training/FrontPanel/Btn_Det");
        Btn_GoTraining = getElement<UIButton>("Mid/Training/FrontPanel/Btn_Data");
        Input_TrainNum = getElement<UIInput>("Mid/Training/ResInfo/NumSlider/spr_Input");
        var v_InputValue = new EventDelegate(this, "InputNumChange");
        Input_TrainNum.onChange.Add(v_InputValue);

        BtnTrain_Time = getElement<UILabel>(Btn_Train.transform, "lbl_Time");
        Btn_AViewLeft = getElement<UIButton>(TrainingPanel.transform, "FrontPanel/Btn_Left");
        Btn_AViewRight = getElement<UIButton>(TrainingPanel.transform, "FrontPanel/Btn_Right");
        TrapModelPic = getChild("Mid/TrapPicItem");

        PicGrid = getElement<UIGrid>(TrainingPanel.transform, "picView/PicGrid");
        CenterChild = getElement<UICenterOnChild>(TrainingPanel.transform, "picView/PicGrid");
        // Every finished centering animation is reported here, whether it came from a drag or from
        // CenterOn.
        CenterChild.onFinished += OnCenterChildFinished;

        An_MD_Left = getElement<UIAnchor>("Mid/Training/Anchor_Left");
        An_MD_Rigth = getElement<UIAnchor>("Mid/Training/Anchor_Right");

        #region ArmyData
        ArmyDetailPanel = getChild("Mid/Training/ResDataInfo").gameObject;
        Btn_DetailReturn = getElement<UIButton>("Mid/Detail/Btn_Return");
        An_Data_Group = getElement<Transform>(ArmyDetailPanel.transform, "Info_group");
        An_Data_Grid = getElement<UIGrid>(ArmyDetailPanel.transform, "GirdRoot/ResGrid");
        An_AD_Left = getElement<UIAnchor>("Mid/Detail/Anchor_Left");
        An_AD_Right = getElement<UIAnchor>("Mid/Detail/Anchor_Right");
        An_AD_Silder = getElement<UISlider>(ArmyDetailPanel.transform, "BG/NumSlider");
        Input_FireNum = getElement<UIInput>(ArmyDetailPanel.transform, "BG/NumSlider/spr_Input");
        Btn_Fire = getElement<UIButton>(ArmyDetailPanel.transform, "BG/Btn_Train");
        #endregion

        Transform btnClose = getChild("Top/btn_Return");
        setButtonClickEvent(btnClose, OnClosePanel);
        // The parameter passes the item object to Btn_ItemOnClick, which reads the unit id from
        // its lbl_ID label; clones of TroItem made later carry this button with them.
        EventDelegate e = new EventDelegate(this, "Btn_ItemOnClick");
        e.parameters[0] = new EventDelegate.Parameter(TroItem, "gameObject");
        TroItem.GetComponent<UIButton>().onClick.Add(e);
        EventDelegate input_Fire = new EventDelegate(this, "SelFireNumChange");
        Input_FireNum.onChange.Add(input_Fire);

        // Both tab toggles share one handler, which only resets the scroll position.
        EventDelegate e2 = new EventDelegate(this, "TrainNorToggle");
        norToggle.onChange.Add(e2);
        speToggle.onChange.Add(e2);

        setButtonClickEvent(Btn_TrainReturn, CloseTraining);
        setButtonClickEvent(Btn_GoDetail, ShowArmyDetail);
        setButtonClickEvent(Btn_GoTraining, ShowArmyTraining);
        setButtonClickEvent(Btn_DetailReturn, CloseDetail);
        setButtonClickEvent(Btn_Train, Btn_SendTrainMsg);
        setButtonClickEvent(Btn_AViewLeft, BtnEventSlideToLeft);
        setButtonClickEvent(Btn_AViewRight, BtnEventSlideToRight);
        ShowKey();
        // When the UI effect flag is off, the glow effect on the detail button is hidden from the
        // start.
        if (!CommonMgr.Instance.IsShowEff())
        {
            GameObject vfxobj = Btn_GoDetail.gameObject.transform.FindChild("Btn_FX001").gameObject;
            vfxobj.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fills the static labels from I18N keys; each toggle has a normal label and a highlighted
    /// label, and both get the same text.
    /// </summary>
    private void ShowKey()
    {
        UILabel lbl = getElement<UILabel>(norToggle.transform, "Label");
        lbl.text = I18N.T("army_info_3");
        lbl = getElement<UILabel>(norToggle.transform, "Btn_Nor_HL/Label");
        lbl.text = I18N.T("army_info_3");

        lbl = getElement<UILabel>(speToggle.transform, "Label");
        lbl.text = I18N.T("army_info_4");

        lbl = getElement<UILabel>(speToggle.transform, "Btn_Spe_HL/Label");
        lbl.text = I18N.T("army_info_4");

        lbl = getElement<UILabel>(TrainingPanel.transform, "FrontPanel/lbl_CurNum");
        lbl.text = I18N.T("army_info_6");//当前兵种总数
        lbl = getElement<UILabel>(Btn_Train.transform, "Label");
        lbl.text = I18N.T("army_info_7");
        lbl = getElement<UILabel>(Btn_Fire.transform, "Label");
        lbl.text = I18N.T("army_info_8");

        lbl = getElement<UILabel>(IsTrainingPan.transform, "Btn_Speed/Label");
        lbl.text = I18N.T("research_btn_1");
        lbl = getElement<UILabel>(IsTrainingPan.transform, "Btn_Cancel/Label");
        lbl.text = I18N.T("research_btn_2");
    }

    /// <summary>
    /// Opens the reserve-service screen, marks it as entered from training, and asks the server for
    /// its data.
    /// </summary>
    private void Btn_DetailFunc(GameObject ob)
    {
        reserveServiceMgr.Instance.IsTraingComeIn = true;
        UIMgr.Instance.Open(EUIPage.UI_ReserveService);
        reserveServiceMgr.Instance.SetCallupingState();
        reserveServiceMgr.Instance.s2c_get_ReserveService_requestEx();
    }

    /// <summary>
    /// Handles SpeedUpChange: it stores the new speed bonuses and refreshes each count label in the
    /// visible tables. Each table child is named by unit id, which is matched against the castle's
    /// Troops keys, and a missing key shows 0.
    /// </summary>
    private void OnFillPage(CoreEvent<AddSpeedData> e)
    {
        ExpendSpeed = e.Data.ResExpendSpeed;
        CreatSpeed = e.Data.TreatTimeSpeed;
        UserCastleInfo vCInfo = DataMgr.Instance.GetCurCastleInfo();
        if (vCInfo != null)
        {
            if (isTroopMenu)
            {
                foreach (Transform item in Table_Nor.transform)
                {
                    string vStr = !vCInfo.Troops.ContainsKey(item.name) ?
                        UIUsefulTool.NumberFormat(0)
                        : UIUsefulTool.NumberFormat(vCInfo.Troops[item.name].NormNum);
                    getElement<UILabel>(item, "lbl_Num").text = vStr;
                }
                foreach (Transform item in Table_Spe.transform)
                {
                    string vStr = !vCInfo.Troops.ContainsKey(item.name) ?
                        UIUsefulTool.NumberFormat(0)
                        : UIUsefulTool.NumberFormat(vCInfo.Troops[item.name].NormNum);
                    getElement<UILabel>(item, "lbl_Num").text = vStr;
                }
            }
            else
            {
                foreach (Transform item in Table_Trap.transform)
                {
                    string vStr = !vCInfo.Troops.ContainsKey(item.name) ?
                        UIUsefulTool.NumberFormat(0)
                        : UIUsefulTool.NumberFormat(vCInfo.Troops[item.name].NormNum);
                    getElement<UILabel>(item, "lbl_Num").text = vStr;
                }
            }
        }
    }

    private void OnClosePanel(GameObject go)
    {
        UIMgr.Instance.Close(EUIPage.UI_Training);
    }

    /// <summary>
    /// Sets the title and the detail button text for the menu, then shows the running-queue panel
    /// when the matching time queue has bars. The table is shifted down to make room for that
    /// panel, or moved up when no panel is shown.
    /// </summary>
    private void PrepareItemViewPanel()
    {
        UserCastleInfo v_Ci = DataMgr.Instance.GetCurCastleInfo();
        if (v_Ci == null) { return; }
        if (isTroopMenu)
        {
            InfoPanTitle.text = I18N.T("66");
            lbl_DetailBtn.text = I18N.T("army_info_5");
            if (v_Ci.GetTimeQueue(TimeQueueType.Troop).UIBars.Count > 0)
            {
                InfoPanTrain.transform.localPosition = new Vector3(0, 46.2f, 0);
                Dictionary<ulong, BarInfo> v_temp = v_Ci.GetTimeQueue(TimeQueueType.Troop).UIBars;
                if (v_temp.Count > 0)
                {
                    // Only a queue of exactly one bar is shown. More than one is logged as
                    // unexpected and leaves TrainbarInfo unchanged.
                    if (v_temp.Count == 1)
                    {
                        foreach (BarInfo item in v_temp.Values)
                        {
                            TrainbarInfo = item;
                        }
                        // The speed button calls OnCallback with 1, the same value the queue-full
                        // dialog passes, so both open the speed-up screen for the first bar.
                        var v_OnCallbackFlowBarBtnClick = new EventDelegate(this, "OnCallback");
                        v_OnCallbackFlowBarBtnClick.parameters[0] = new EventDelegate.Parameter(1);
                        TraingBtnSpeed.onClick.Add(v_OnCallbackFlowBarBtnClick);
                    }
                    else
                    {
                        Log.Log.E("======训练部队队列数量异常！ TrainQueueCount:{0}======", v_temp.Count);
                    }
                }
                if (TrainbarInfo != null)
                {
                    IsTrainingPan.SetActive(true);
                    TrainingBar.CreatFlowTimeBar(MaxBarlenght, TrainbarInfo);
                    // For troops the caption is copied from the label already on the bar's own
                    // object. The trap branch below looks up the unit name by BarID in the config
                    // instead.
                    Bar_ArmyName.text = TrainbarInfo.BarObj.Bar_SubText.text;
                }
            }
            else
            {
                InfoPanTrain.transform.localPosition = new Vector3(0, 90);
                IsTrainingPan.SetActive(false);
            }
        }
        else
        {
            InfoPanTitle.text = I18N.T("army_info_9");
            lbl_DetailBtn.text = I18N.T("army_info_11");
            if (v_Ci.GetTimeQueue(TimeQueueType.Trap).UIBars.Count > 0)//当前还有训练队伍还未结束
            {
                InfoPanTrap.transform.localPosition = new Vector3(0, -42, 0);
                Dictionary<ulong, BarInfo> v_temp = v_Ci.GetTimeQueue(TimeQueueType.Trap).UIBars;
                if (v_temp.Count > 0)
                {
                    if (v_temp.Count == 1)
                    {
                        foreach (BarInfo item in v_temp.Values)
                        {
                            TrainbarInfo = item;
                        }
                        var v_OnCallbackFlowBarBtnClick = new EventDelegate(this, "OnCallback");
                        v_OnCallbackFlowBarBtnClick.parameters[0] = new EventDelegate.Parameter(1);
                        TraingBtnSpeed.onClick.Add(v_OnCallbackFlowBarBtnClick);
                    }
                    else
                    {
                        Log.Log.E("======制造陷阱队列数量异常！ TrainQueueCount:{0}======", v_temp.Count);
                    }
                }
                if (TrainbarInfo != null)
                {
                    TrainingBar.CreatFlowTimeBar(MaxBarlenght, TrainbarInfo);
                    Bar_ArmyName.text = I18N.T(
                   ConfigMgr.Instance.getValue(TrainbarInfo.BarID.ToString(), "key_name", "fight_arms", true));
                    IsTrainingPan.SetActive(true);
                }
            }
            else
            {
                InfoPanTrap.transform.localPosition = Vector3.zero;
                IsTrainingPan.SetActive(false);
            }
        }
        FillItemTable();
    }

    /// <summary>
    /// Builds one list entry per fight_arms config key that passes the menu, race and building
    /// filters. Each entry is marked locked or short of resources, added to ArmyList and cloned
    /// into the right table. Then the table layout is refreshed for the active menu.
    /// </summary>
    private void FillItemTable()
    {
        UserCastleInfo v_Ci = DataMgr.Instance.GetCurCastleInfo();
        if (v_Ci == null) { return; }
        long vCurRes = 0;
        // The level of the building stored in CSGridInfo, compared with each unit's "barrackslv"
        // requirement.
        int vLevel = int.Parse(
            ConfigMgr.Instance.getValue(
                DataMgr.Instance.CSGridInfo.Build.BuildID, "level", "city_building"));//现在角度哦的级别
        List<int> vList = ConfigMgr.Instance.get_All_key("fight_arms");
        Dictionary<string, string> vDic = null;
        int vRace = 0;//兵种种族
        int vBarrackLv = 0;//兵营等级
        for (int i = 0; i < vList.Count; i++)
        {
            vDic = ConfigMgr.Instance.CheckLine(vList[i], "fight_arms",
               new string[]{
                    "icon","key_name","lv","barrackslv","race"
                });
            if (vDic == null) { continue; }
            // The hidden lbl_ID label carries the unit id, which Btn_ItemOnClick parses back when
            // the clone is clicked.
            TItem_ID.text = vList[i] + "";
            TItem_Pic.spriteName = vDic["icon"];
            TItem_Name.text = I18N.T(vDic["key_name"]);
            TItem_Rank.spriteName = string.Format("Spr_LianMeng_{0}", vDic["lv"]);
            TItem_Num.text = "0";
            vRace = int.Parse(vDic["race"]);
            vBarrackLv = int.Parse(vDic["barrackslv"]);

            // Entries whose type starts with "5" appear only in the trap menu, and all others only
            // in the troop menu.
            if (vDic["type"].Substring(0, 1) != "5" && !isTroopMenu) { continue; }
            if (vDic["type"].Substring(0, 1) == "5" && isTroopMenu) { continue; }
            // Race 0 units are shown to any castle. Other units are shown only when the castle has
            // a nonzero race equal to theirs.
            if (vRace != 0 && ((int)v_Ci.Race == 0 || vRace != (int)v_Ci.Race)) { continue; }
            if (vDic["building"] != "1" && isTroopMenu) { continue; }
            // Despite its name, this flag is true when a required technology is not yet developed.
            // Together with the level check it decides whether the entry is locked.
            bool bDevelopTechOk = false;
            if (!string.IsNullOrEmpty(vDic["technologyneeds"]))
            {
                bDevelopTechOk = !DataMgr.Instance.TechMgr.IsDevelopedTech(
                    int.Parse(vDic["technologyneeds"]));
            }
            // Unlocked entries get the no-resource badge when any single costed resource stock is
            // below its base cost, without the buff coefficient; the first shortfall ends the
            // check.
            if (vLevel >= vBarrackLv && !bDevelopTechOk)
            {
                TItem_Unlock.SetActive(false);
                for (int j = 0; j < ResString.Length; j++)
                {
                    if (vDic[ResString[j]] != string.Empty && vDic[ResString[j]] != "0")
                    {
                        vCurRes = v_Ci.GetResNum(ResString[j]);
                        if (vCurRes < long.Parse(vDic[ResString[j]]))
                        {
                            TItem_NoRes.SetActive(true);
                            break;
                        }
                    }
                }
                // Locked and unlocked units both go into ArmyList, so the carousel can also show
                // units that are still locked.
                ArmyList.Add(vList[i]);
            }
            else
            {
                ArmyList.Add(vList[i]);
                TItem_Unlock.SetActive(true);
            }
            // The clone is named by unit id. FindUnlock, OnFillPage and Show_Guide_item all find
            // entries by that name.
            GameObject vGoTmp = GameObject.Instantiate(TroItem) as GameObject;
            vGoTmp.name = vList[i] + "";
            list_items.Add(vGoTmp);
            if (isTroopMenu)
            {
                vGoTmp.GetComponent<UIDragScrollView>().scrollView = TroopScrollView;
                // In the troop menu, race 0 units go to the normal tab and race-specific units go
                // to the special tab.
                if (vRace == 0)
                {
                    UIUsefulTool.SetGridChild(vGoTmp, Table_Nor.transform, true);
                }
                else
                {
                    UIUsefulTool.SetGridChild(vGoTmp, Table_Spe.transform, true);
                }
            }
            else
            {
                vGoTmp.GetComponent<UIDragScrollView>().scrollView = TrapScrollView;
                UIUsefulTool.SetGridChild(vGoTmp, Table_Trap.transform, true);
            }
            // The template badges are cleared after each clone, so the next unit starts from an
            // unbadged template.
            TItem_Unlock.SetActive(false);
            TItem_NoRes.SetActive(false);


        }
        if (isTroopMenu)
        {
            Table_Nor.repositionNow = true;
            Table_Spe.repositionNow = true;
            InfoPanTrain.SetActive(true);
            InfoPanTrap.SetActive(false);
            TroopScrollView.ResetPosition();
            // Horizontal padding grows with screen width: a width of 640 gives 8, and a width of
            // 1140 gives 500 * 0.168 + 8 = 92.
            Table_Nor.padding.x = (Constants.Screen_Weight - 640f) * 0.168f + 8;
            Table_Spe.padding.x = (Constants.Screen_Weight - 640f) * 0.168f + 8;
            Table_Nor.Reposition();
            IsTrapPanel = false;

        }
        else
        {
            Table_Trap.repositionNow = true;
            Table_Trap.Reposition();
            Table_Trap.padding.x = (Constants.Screen_Weight - 640f) * 0.168f + 8;
            TrapScrollView.ResetPosition();
            InfoPanTrain.SetActive(false);
            InfoPanTrap.SetActive(true);
            IsTrapPanel = true;
        }
    }

    /// <summary>
    /// Handles a tap on a list entry: it hides any tutorial hand, reads the unit id from the
    /// entry's lbl_ID label, loads that unit's base build time, and opens the training panel on it.
    /// </summary>
    public void Btn_ItemOnClick(GameObject go)
    {
        // 如果在新手引导中触碰就取消提示演示
        if (TaskGuideMgr.Instance.IsUiShowing)
        {
            TaskGuideMgr.Instance.Hide_Hand();
        }
        string vTemp = go.transform.FindChild("lbl_ID").GetComponent<UILabel>().text;
        SelArmyID = int.Parse(vTemp);
        Log.Log.DTag(GetType().Name, "当前选择的兵种ID为:{0}", SelArmyID);
        PreCreatSpeed = float.Parse(ConfigMgr.Instance.getValue(SelArmyID, "bulidtime", "fight_arms"));
        ShowTrainingPanel();
    }

    #region TrainPanel//选中某兵种的时候触发的事件都在这个函数
    //训练面板show gameobect
    public void ShowTrainingPanel()
    {
        // Cleared so the onFinished from the CenterOn coming in SetArmyModelView is swallowed and
        // does not select a unit a second time.
        _triggerCenterFinished = false;
        TrainingPanel.SetActive(true);
        // The coroutine waits one frame after the panel is activated before centering on the
        // selected unit.
        StartCoroutine(SetArmyModelView());
    }

    //训练面板off gameobect
    public void CloseTraining()
    {
        Log.Log.DTag("train","CloseTraining");
        // Setting the slider runs ResSliderOnChange, which rewrites the count input, so the next
        // opening starts from zero.
        ResSlider.value = 0f;
        TrainingPanel.SetActive(false);
    }

    /// <summary>
    /// Clones one carousel page per ArmyList entry, in order, named "index_unitId". On each page it
    /// shows only the sprite node selected by the unit's atlas value and gives it the model sprite.
    /// </summary>
    void InitArmyModelList()
    {
        UISprite vUt = null;
        GameObject vGoTmp = null;
        _dicArmyNodel.Clear();
        for (int i = 0; i < ArmyList.Count; i++)
        {
            vGoTmp = GameObject.Instantiate(TrapModelPic.gameObject) as GameObject;
            vGoTmp.name = string.Format("{0}_{1}", i, ArmyList[i]);
            vUt = vGoTmp.transform.FindChild("pic" +
                ConfigMgr.Instance.getValue(ArmyList[i], "atlas", "fight_arms")).GetComponent<UISprite>();

            if (vUt != null)
            {
                vUt.gameObject.SetActive(true);
                vUt.spriteName = ConfigMgr.Instance.getValue(ArmyList[i], "modelid", "fight_arms");
                vUt.MakePixelPerfect();
            }
            UIUsefulTool.SetGridChild(vGoTmp, PicGrid.transform, true);
            if (_dicArmyNodel.ContainsKey(ArmyList[i]))
            {
                Log.Log.ETag(GetType().Name, "重复的兵种ID:{0}", ArmyList[i]);
            }
            else
            {
                _dicArmyNodel.Add(ArmyList[i], vGoTmp.transform);
            }
        }
        // With an empty ArmyList this is -1; UpdateInfo uses it to hide the right arrow on the
        // last page.
        MaxAmryIndex = ArmyList.Count - 1;
        PicGrid.Reposition();
    }

    /// <summary>
    /// Centers the carousel on SelArmyID one frame after activation, then refreshes the info panes
    /// and switches to the training view. It stops with an error log if the id has no page.
    /// </summary>
    private IEnumerator SetArmyModelView()
    {
        yield return null;
        CurAmryIndex = ArmyList.IndexOf(SelArmyID);
        if (CurAmryIndex == -1)
        {
            Log.Log.ETag(GetType().Name, "未查找对应的模型,{0}", SelArmyID);
            yield break;
        }
        if (!_dicArmyNodel.ContainsKey(SelArmyID))
        {
            Log.Log.ETag(GetType().Name, "未查找对应的模型,{0}", SelArmyID);
            yield break;
        }
        var pics = _dicArmyNodel[SelArmyID];
        Log.Log.DTag(GetType().Name, "CenterOn:{0}", pics.name);
        // This centering's onFinished is swallowed, because ShowTrainingPanel cleared
        // _triggerCenterFinished, so the refresh is done directly by the calls below.
        CenterChild.CenterOn(pics);
        UpdateInfo();
        ShowArmyTraining();

    }

    //ResPanel panel_set
    private void SetTrainingPanel()
    {
        // Starts from a disabled train button, zero time and a zero slider, then rebuilds the cost
        // cells. The grid parent is hidden until GridVisible shows it again.
        BtnTrain_Time.text = UIUsefulTool.FormatTimeStr(0);
        setButtonDisable(Btn_Train);
        Log.Log.DTag("train", "SetTrainingPanel slider.value=0");
        ResSlider.value = 0f;

        ResGrid.transform.parent.gameObject.SetActive(false);
        ResGrid.transform.RemoveAllChild();
        UserCastleInfo vCInfo = DataMgr.Instance.GetCurCastleInfo();
        // With no current castle, only the tutorial hand is hidden and the panel stays in its
        // reset state.
        if (vCInfo == null) {
            if (TaskGuideMgr.Instance.IsUiShowing)
            {
                TaskGuideMgr.Instance.Hide_Hand();
            }
            return; }
        Dictionary<string, string> vaTmp = ConfigMgr.Instance.getLine(SelArmyID, "fight_arms");
        Label_info.text = I18N.T(vaTmp["description_key"]);
        long vCanTrainNum = 0;
        long vMinCanCreat = -1;
        bool bCanCreat = true;
        long vCurRes = 0;
        float vNeedRes = 0;
        int vMaxlength = 0;
        float vSpendCoefficient = 0;
        string armyType = vaTmp["type"].Substring(0, 1);
        // Troops scale their costs by 1 minus the general reduction and minus the reduction keyed
        // by level plus type letter; for example, 0.1 and 0.05 give 0.85. Traps use only the trap
        // reduction.
        if (armyType != "5")
        {
            vSpendCoefficient = 1f - vCInfo.BuffAttri.AmryLowe
                - vCInfo.BuffAttri.CreatAmryLower[vaTmp["lv"] + armyType];
        }
        else
        {
            vSpendCoefficient = 1f - vCInfo.BuffAttri.TrapLowe;
        }
        // For each costed resource: units affordable = stock / (base cost * coefficient),
        // truncated. For example, 1,000 stock against a scaled cost of 85 gives 11. vMinCanCreat
        // keeps the smallest value, and any resource that affords zero forces it to 0 and blocks
        // creation.
        for (int i = 0; i < ResString.Length; i++)
        {
            if (vaTmp[ResString[i]] != "0" && vaTmp[ResString[i]] != string.Empty)
            {
                vCurRes = vCInfo.GetResNum(ResString[i]);
                vNeedRes = int.Parse(vaTmp[ResString[i]]) * vSpendCoefficient;
                vCanTrainNum = (long)(vCurRes / vNeedRes);
                if (vCanTrainNum == 0)
                {
                    vMinCanCreat = vCanTrainNum;
                    bCanCreat = false;
                    UIUsefulTool.ChangeTextColor(Res_MaxNum, TextColor.red);
                }
                else
                {
                    if (vMinCanCreat == -1) { vMinCanCreat = vCanTrainNum; }
                    else if (vCanTrainNum < vMinCanCreat) { vMinCanCreat = vCanTrainNum; }
                    UIUsefulTool.ChangeTextColor(Res_MaxNum, TextColor.white);
                }
                // The template's labels and color are set before cloning, so each cloned cell
                // keeps its own resource's values. Res_PerNum holds the scaled per-unit cost that
                // ResSliderOnChange parses back.
                Res_PerNum.text = vNeedRes.ToString();
                Res_Pic.spriteName = UIUsefulTool.SetResPic(ResString[i]);

                Res_MaxNum.text = UIUsefulTool.NumberFormat(vCurRes);
                Res_CurNum.text = "0";
                GameObject vGoTmp = GameObject.Instantiate(ResItem) as GameObject;
                UIUsefulTool.SetGridChild(vGoTmp, ResGrid.transform, true);
                vMaxlength++;
            }
        }
        // Cell width is an integer share of ResGridMaxWidth across the cells built here.
        ResGrid.cellWidth = ResGridMaxWidth / vMaxlength;
        ResGrid.repositionNow = true;
        StartCoroutine(GridVisible());
        // DataMgr's own limit for this unit is a third cap, combined below with the resource
        // limit.
        vCanTrainNum = DataMgr.Instance.GetCanTrainNum(
            isTroopMenu ? BuildingType.Troop : BuildingType.Trap, SelArmyID);
        finallyResult = 0;
        long trainNum = 0;
        // The count is capped by the scarcest resource and by DataMgr's limit. For traps, the
        // remaining trap capacity also caps it: capacity 500 with 420 built gives 80, which beats
        // 120 affordable and a limit of 200, so finallyResult is 80.
        if (bCanCreat && vCanTrainNum != 0)
        {
            //如果是陷阱,还要算上陷阱的最大数量限制
            if (IsTrapPanel)
            {
                UserCastleInfo castleInfo = DataMgr.Instance.GetCastleInfoByGuid(DataMgr.CCastleGuid);
                long maxTrap = castleInfo.TrapMaxNum;
                int curTrapNum = reserveServiceMgr.Instance.AllCity_Trap_CountByCityID[(int)DataMgr.CCastleGuid];
                trainNum = maxTrap - curTrapNum;
                finallyResult = (int)GetMaxValue(trainNum,vMinCanCreat,vCanTrainNum);
                Log.Log.DTag("train", "finallyResult={0}", finallyResult);
            }
            else
            {
                if (vMinCanCreat < vCanTrainNum)
                {
                    finallyResult = (int)vMinCanCreat;
                }
                else
                {
                    finallyResult = (int)vCanTrainNum;
                }
                Log.Log.DTag("train", "finallyResult={0},minNum={1},canTroopNum={2}",
                    finallyResult, vMinCanCreat, vCanTrainNum);
            }
            
            // A cap of zero or less disables the slider, so the player cannot pick a count.
            if (finallyResult <= 0)
            {
                bCanCreat = false;
                ResSlider.enabled = false;
            }
            else
            {
                ResSlider.enabled = true;
            }
            // During a guided task the input is prefilled with the count still needed, capped by
            // finallyResult. Writing the input runs InputNumChange, which moves the slider to
            // match.
            if (m_Task_id != 0)
            {
                if (DataMgr.Instance.TaskMgr.TaskData.ContainsKey(TaskGuideMgr.Instance.CurTaskId))
                {
                    var temp = DataMgr.Instance.TaskMgr.TaskData[TaskGuideMgr.Instance.CurTaskId];
                    var tempInt = UIUsefulTool.ConvertFloatToInt(finallyResult);
                    // TaskData holds progress as x done out of y needed, so y - x is what remains
                    // to train.
                    if (tempInt > (temp.y - temp.x))
                    {
                        tempInt = temp.y - temp.x;
                    }
                    Log.Log.DTag("train", "ContainsKey,SetTrainingPanel:{0}", tempInt);
                    Input_TrainNum.value = tempInt.ToString(); 
                }
                else
                {
                    // Without task data, the target is taken from the task's completion condition:
                    // the parentheses are stripped and the part after ':' is parsed, so "(x:50)"
                    // gives 50.
                    string dic = FGetTableValue.Get_Empire_Taskstring(TaskGuideMgr.Instance.CurTaskId, "completion_condition");
                    dic = dic.Replace("(", string.Empty);
                    dic = dic.Replace(")", string.Empty);
                    string[] strtemp = dic.Split(':');
                    int temp = int.Parse(strtemp[1]);
                    int tempInt = UIUsefulTool.ConvertFloatToInt(finallyResult);
                    if (temp > tempInt)
                    {
                        temp = tempInt;
                    }
                    Log.Log.DTag("train", "!ContainsKey,SetTrainingPanel:{0}", temp);
                    Input_TrainNum.value = temp.ToString();
                }
                Transform v_Temp = Btn_Train.transform;
                // Points the tutorial hand at the train button.
                TaskGuideMgr.Instance.GetLargeHandle(LargeGuideHandler.HandleStyle.Trainning, 1000, v_Temp);
                TaskGuideMgr.Instance.TargertBtnClicked = true;
            }
            else
            {
                // Outside a task, the slider starts at full, which preselects the maximum count
                // through ResSliderOnChange.
                ResSlider.value = 1f;
            }
            // While a guide is running, the count is forced to 10, overriding the value chosen
            // above.
            if (GuideMgr.Instance.IsGuideing)
            {
                Log.Log.DTag("train", "GuideMgr.Instance.IsGuideing,SetTrainingPanel:{0}", 10);
                Input_TrainNum.value = "10";
            }
        }
        else
        {
            ResSlider.enabled = false;
        }
    }

    /// <summary>
    /// Returns the smallest of the three values: a=80, b=120, c=200 returns 80.
    /// </summary>
    private long GetMaxValue(long value_a, long value_b, long value_c)
    {
        long max = value_a;
        if (value_b < max)
        {
            max = value_b;
        }
        if (value_c < max)
        {
            max = value_c;
        }
        return max;
    }

    /// <summary>
    /// Shows the cost grid again only after the next fixed update, which follows the reposition
    /// request made in SetTrainingPanel.
    /// </summary>
    private IEnumerator GridVisible()
    {
        yield return new WaitForFixedUpdate();
        ResGrid.transform.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Turns the slider position into a unit count and refreshes everything that depends on it:
    /// each cell's total cost, the train time on the button, and the button's enabled state. It
    /// then writes the count back to the input.
    /// </summary>
    private void ResSliderOnChange()
    {
        int vCount = UIUsefulTool.ConvertFloatToInt(ResSlider.value * finallyResult);
        UILabel vUt = null;
        float vNeedRes = 0;
        //ItemTable 物品一次性消耗量表
        foreach (Transform item in ResGrid.transform)
        {
            vUt = item.FindChild("lbl_PerNum").GetComponent<UILabel>();
            // Total cost = per-unit cost * count * (10000 - ExpendSpeed) / 10000. For example, 50
            // * 10 * 8000 / 10000 = 400 with a 2000 bonus. Non-negative values round up.
            vNeedRes = float.Parse(vUt.text) * vCount * (10000 - ExpendSpeed) / 10000f;
            vUt = item.FindChild("lbl_CurNum").GetComponent<UILabel>();
            vUt.text = UIUsefulTool.NumberFormat(vNeedRes >= 0f ? Mathf.CeilToInt(vNeedRes) : Mathf.FloorToInt(vNeedRes));
        }
        // Time = base time * count * 10000 / (10000 + CreatSpeed). For example, 30 * 10 * 10000 /
        // 12500 = 240 with a 2500 bonus, rounded up.
        vNeedRes = PreCreatSpeed * vCount * 10000f / (10000 + CreatSpeed);
        BtnTrain_Time.text = UIUsefulTool.FormatTimeStr(vNeedRes >= 0f ? Mathf.CeilToInt(vNeedRes) : Mathf.FloorToInt(vNeedRes));//训练时间
        if (vCount > 0 && !Btn_Train.isEnabled)
        {
            setButtonEnable(Btn_Train);
        }
        else if (vCount <= 0 && Btn_Train.isEnabled)
        {
            setButtonDisable(Btn_Train);
        }
        // The input is always rewritten unless the player is focused on it with an empty field, so
        // clearing the box while typing is not overwritten with 0.
        if (Input_TrainNum.value != string.Empty ||
            (!Input_TrainNum.isSelected && Input_TrainNum.value == string.Empty))
        {
            Log.Log.DTag("train", "count.ToString(),ResSliderOnChange:{0}", vCount);
            Input_TrainNum.value = vCount.ToString();
        }
        Log.Log.DTag("train", "ResSliderOnChange:{0}",vCount);
    }

    /// <summary>
    /// Typed counts drive the slider. An empty field or one containing '-' resets it to 0, a value
    /// over finallyResult is rewritten to finallyResult, and the slider is set to num /
    /// finallyResult.
    /// </summary>
    private void InputNumChange()
    {
        Log.Log.DTag("train", "InputNumChange:{0}", Input_TrainNum.value);
        if (Input_TrainNum.value == string.Empty || Input_TrainNum.value.Contains("-"))
        {
            Log.Log.DTag("train", "Input_TrainNum.value ==,InputNumChange:{0}", Input_TrainNum.value);
            ResSlider.value = 0;
            return;
        }
        int num = int.Parse(Input_TrainNum.value);

        if (num > finallyResult)
        {
            Log.Log.DTag("train", "num > finallyResult,InputNumChange:{0}", finallyResult);
            Input_TrainNum.value = finallyResult.ToString();
            num = finallyResult;
        }
        Log.Log.DTag("train", "InputNumChange:{0},num={1},finallyResult={2}",
            Input_TrainNum.value, num, finallyResult);
        // The slider change then runs ResSliderOnChange, which recomputes costs and time from this
        // position.
        ResSlider.value = num / (float)finallyResult;
    }

    /// <summary>
    /// Sends the train request for SelArmyID with the typed count, or shows a queue-full dialog
    /// instead. Afterwards it registers the castle with armygather's model parents.
    /// </summary>
    private void Btn_SendTrainMsg()
    {
        int vCount = 0;
        // A non-numeric field leaves vCount at 0.
        int.TryParse(Input_TrainNum.value, out vCount);
        if (isTroopMenu)
        {
            // When the matching time queue is already full, a dialog opens whose result goes to
            // OnCallback, and nothing is sent.
            if (DataMgr.Instance.GetCityTimeQueue(
               DataMgr.CCastleGuid, TimeQueueType.Troop).HasOverMaxNum())
            {
                UIMgr.Instance.PopupDialog(OnCallback, new string[]
                {
                    I18N.T("world_info_9"),
                    I18N.T("research_17"),
                    I18N.T("research_16"),
                    I18N.T("prompt_info_71")
                });
                return;
            }
        }
        else if (DataMgr.Instance.GetCityTimeQueue(
             DataMgr.CCastleGuid, TimeQueueType.Trap).HasOverMaxNum())
        {
            UIMgr.Instance.PopupDialog(OnCallback, new string[]
            {
                I18N.T("world_info_9"),
                I18N.T("research_17"),
                I18N.T("research_16"),
                I18N.T("prompt_info_72")
            });
            return;
        }
        Log.Log.W("UITraining    Btn_SendTrainMsg() Send_TrainOrTrap_Request");
        // The listener is added only for this request and removes itself in MsgTrainNet on the
        // first SendData reply.
        EventMgr.Instance.AddEventListener<bool>(ECoreEventType.SendData, MsgTrainNet);

        // The final 0 marks a train request; Btn_SendFireMsg sends the same request with 1 to
        // dismiss units.
        NetMgr.Instance.UINetCastleMsg.Send_TrainOrTrap_Request(DataMgr.CCastleGuid,
            this.SelArmyID, vCount, DataMgr.Instance.CSGridInfo.CityLandID, 0);

        if (armygather.Instance == null) { return; }
        // The first city registered gets modleParent_one, the second modleParent_se and the third
        // modleParent_th. A castle already registered, or a fourth one, adds nothing.
        if (armygather.Instance.AllCityParentGroup.Count == 0)
        {
            armygather.Instance.AllCityParentGroup.Add(DataMgr.CCastleGuid, armygather.Instance.modleParent_one);
        }
        if (armygather.Instance.AllCityParentGroup.Count == 1
            && !armygather.Instance.AllCityParentGroup.ContainsKey(DataMgr.CCastleGuid))
        {
            armygather.Instance.AllCityParentGroup.Add(DataMgr.CCastleGuid, armygather.Instance.modleParent_se);
        }
        if (armygather.Instance.AllCityParentGroup.Count == 2
            && !armygather.Instance.AllCityParentGroup.ContainsKey(DataMgr.CCastleGuid))
        {
            armygather.Instance.AllCityParentGroup.Add(DataMgr.CCastleGuid, armygather.Instance.modleParent_th);
        }
    }

    /// <summary>
    /// The first SendData reply after a train request closes the whole training screen.
    /// </summary>
    private void MsgTrainNet(CoreEvent<bool> e)
    {
        EventMgr.Instance.RemoveEventListener<bool>(ECoreEventType.SendData, MsgTrainNet);
        UIMgr.Instance.Close(EUIPage.UI_Training);
    }

    /// <summary>
    /// Only a result of 1 acts: the training panel closes and the speed-up screen opens for the
    /// first bar of the current menu's queue, if any exists.
    /// </summary>
    private void OnCallback(int ret)
    {
        if (ret == 1)
        {
            CloseTraining();
            UserCastleInfo v_Ci = DataMgr.Instance.GetCurCastleInfo();
            if (v_Ci == null) { return; }
            BarInfo v_Temp = null;
            Dictionary<ulong, BarInfo> temp = null;
            if (isTroopMenu)
            {
                temp = v_Ci.GetTimeQueue(TimeQueueType.Troop).UIBars;
                foreach (var item in temp.Values)
                {
                    v_Temp = item;
                    break;
                }
            }
            else
            {
                temp = v_Ci.GetTimeQueue(TimeQueueType.Trap).UIBars;
                foreach (var item in temp.Values)
                {
                    v_Temp = item;
                    break;
                }
            }
            if (v_Temp != null)
            {
                UIMgr.Instance.Open(EUIPage.UI_SpeedUp,
                    new SpeedUIDataWithBarInfo(v_Temp));
            }

        }
    }
    #endregion
    #region ArmyDetail//详细信息展示界面
    /// <summary>
    /// Switches the lower pane from costs or unlock conditions to the stat table and the dismiss
    /// controls. The first time this happens, it saves the effect flag and hides the detail
    /// button's glow.
    /// </summary>
    private void ShowArmyDetail()
    {
        SetDetailInfo();
        Btn_GoDetail.gameObject.SetActive(false);
        Btn_GoTraining.gameObject.SetActive(true);
        resInfo.gameObject.SetActive(false);
        UnLockResInfo.gameObject.SetActive(false);
        ArmyDetailPanel.SetActive(true);

        if (CommonMgr.Instance.IsShowEff())
        {
            CommonMgr.Instance.SaveUIEffState();
            GameObject vfxobj = Btn_GoDetail.gameObject.transform.FindChild("Btn_FX001").gameObject;
            vfxobj.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Swaps back from details to the training view and rebuilds it for the current unit.
    /// </summary>
    private void ShowArmyTraining()
    {
        Btn_GoDetail.gameObject.SetActive(true);
        Btn_GoTraining.gameObject.SetActive(false);
        ArmyDetailPanel.SetActive(false);
        ShowResInfo();
    }

    /// <summary>
    /// Refreshes the name and the owned count. It then picks the train view when the unit's list
    /// entry is missing or its Unlock badge is hidden, and the unlock-condition view otherwise.
    /// </summary>
    private void ShowResInfo()
    {
        UserCastleInfo vCInfo = DataMgr.Instance.GetCurCastleInfo();
        Dictionary<string, string> vaTmp = ConfigMgr.Instance.getLine(SelArmyID, "fight_arms");
        TraPan_Name.text = I18N.T(vaTmp["key_name"]);
        // SelArmyMaxNum must be set here before SetDetailInfo binds it; UpdateInfo keeps that
        // order.
        SelArmyMaxNum = vCInfo.GetTroopNormalNum(SelArmyID.ToString());
        TraPan_CurNum.text = string.Format("{1}{0:N0}", SelArmyMaxNum, I18N.T("army_info_6"));
        // While the detail panel is open, the resource view is not rebuilt, so changing units
        // there only refreshes the unit's count and the details.
        if (ArmyDetailPanel.gameObject.activeSelf) { return; }
        Transform ut = FindUnlock();

        Transform uti = null;
        if (ut)
        {
            uti = ut.transform.Find("Unlock");
        }

        // vLock is true when the entry has an Unlock badge that is not active, which marks the
        // unit as unlocked.
        bool vLock = uti != null ? !uti.gameObject.activeInHierarchy : false;
        if (!ut || vLock)//已解锁
        {
            UnLockResInfo.gameObject.SetActive(false);
            resInfo.gameObject.SetActive(true);
            ResSlider.value = 1;
            SetTrainingPanel();
        }
        else
        {
            resInfo.gameObject.SetActive(false);
            UnLockResInfo.gameObject.SetActive(true);
            SetResListItemInfo();
        }
    }

    /// <summary>
    /// Looks up the list entry named by SelArmyID: the normal then the special troop table, or the
    /// trap table. It returns null when none is found.
    /// </summary>
    private Transform FindUnlock()
    {
        Transform ut = null;
        if (isTroopMenu)
        {
            ut = Table_Nor.transform.Find(SelArmyID.ToString());
            if (!ut)
            {
                ut = Table_Spe.transform.Find(SelArmyID.ToString());
            }
        }
        else
        {
            ut = Table_Trap.transform.Find(SelArmyID.ToString());
        }
        return ut;
    }
    /// <summary>
    /// 填充兵种解锁信息
    /// </summary>
    private void SetResListItemInfo()
    {
        // Rebuilds the unlock view: a description, plus one row per non-empty requirement out of
        // building level and technology.
        UILabel vUt = getElement<UILabel>(UnLockResInfo.transform, "frame/Label_info");
        UILabel vUt2 = getElement<UILabel>(UnLockResInfo.transform, "TipsInfoTitle/lable_title");
        vUt2.text = I18N.T("to_unlock");
        string[] vStrTmp = new string[] { "barrackslv", "technologyneeds" };
        Dictionary<string, string> vaTmp = ConfigMgr.Instance.getLine(SelArmyID, "fight_arms");
        vUt.text = I18N.T(vaTmp["description_key"]);
        UnlockScrollViewGrid.transform.RemoveAllChild();

        for (int i = 0; i < vStrTmp.Length; i++)
        {
            //条件为空不需要解锁条件
            if (vaTmp[vStrTmp[i]] == string.Empty) { continue; }
            if (vStrTmp[i] == "barrackslv")
            {
                Dictionary<string,Dictionary<string,string>> ct=  ConfigMgr.Instance.getTable("city_building");
                // The building-level row is met when the current building's level reaches
                // "barrackslv"; its button jumps to that building.
                int vCLevel = int.Parse(
                    ConfigMgr.Instance.getValue(
                    DataMgr.Instance.CSGridInfo.Build.BuildID, "level", "city_building"));//现在城镇中心的级别
                int vNeedLevel = int.Parse(vaTmp["barrackslv"]);
                bool bOk = vCLevel >= vNeedLevel;
                string vBuildID = DataMgr.Instance.CSGridInfo.Build.BuildID + "";

                string _itemName = string.Empty;
                if (isTroopMenu)
                {
                    _itemName = I18N.T("66");//兵营
                }
                else
                {
                    _itemName = I18N.T("67");//陷阱工坊
                }
                ItemFillInfo(_itemName, "Icon_L_JunYing", vNeedLevel, bOk, "Btn_Guid_Building", vBuildID);
            }
            else if (vStrTmp[i] == "technologyneeds")//解锁科技
            {
                // The technology row counts as met once TechMgr has city tech info for the id. Its
                // button passes the tech's "position" value, which BtnExcute uses as a GameObject
                // name.
                string vId = vaTmp["technologyneeds"];//科技ID
                string vName = ConfigMgr.Instance.getValue(vId, "key_1", "Research", true);//科技名称
                int vCurLevel = int.Parse(ConfigMgr.Instance.getValue(vId, "level", "Research", true));//研究所 科技数据
                var cityTechInfo = DataMgr.Instance.TechMgr.GetCityTechInfoById(int.Parse(vId));
                bool vUnLock = cityTechInfo != null;//科技解锁(需要研究所的级别和id)
                var vValue = ConfigMgr.Instance.getValue(vId, "position", "Research", true);//科技ID
                ItemFillInfo(vName, "Icon_L_YanJiuSuo", vCurLevel, vUnLock, "ShowTechPop", vValue);
            }

        }
        UnlockScrollViewGrid.repositionNow = true;

        UnlockScrollViewGrid.Reposition();
    }

    /// <summary>
    /// Writes the row template and clones it. The go button is hidden when the condition is already
    /// met, and the icon shows YesIcon or NoIcon. The clone's button is then bound by method name
    /// to call method(value).
    /// </summary>
    private void ItemFillInfo(
        string itemName, string sprStrIcoName, int lv, bool isGoTo, string method, string value)
    {
        UnlockItemSprRes.spriteName = sprStrIcoName;
        UnlockItemlblName.text = I18N.T(itemName);
        UnlockItemlblNum.text = "Lv." + lv;
        UnlockItembtnGet.gameObject.SetActive(!isGoTo);
        string temp = isGoTo ? "YesIcon" : "NoIcon";
        UnlockItemsprYorN.GetComponent<UISprite>().spriteName =
            ConfigMgr.Instance.getValue(temp, "name", "appkeyicon", true);
        GameObject vGo = GameObject.Instantiate(UnlockResListItem.gameObject) as GameObject;
        UIButton vUt = vGo.transform.FindChild("rightside/btn_Get").GetComponent<UIButton>();
        UIUsefulTool.SetGridChild(vGo, UnlockScrollViewGrid.transform, true);
        setButtonClickEvent(vUt, this, method, value);
    }
    /// <summary>
    /// 未解锁时跳转建筑
    /// </summary>
    /// <param name="_id">建筑ID</param>
    private void Btn_Guid_Building(string _id)
    {
        // Closes this screen first, then asks the city scene to guide the player to the building
        // id.
        UIMgr.Instance.Close(EUIPage.UI_Training);
        CitySceneMgr.Instance.Fun_Page_Guid(int.Parse(_id), "Find_Task_Building");
    }
    /// <summary>
    /// 未解锁时跳转科技
    /// </summary>
    /// <param name="_id">科技ID</param>
    private void ShowTechPop(string _id)
    {
        // Turns off NGUI mouse and touch input and sets trainToJump before the technology screen
        // opens; BtnExcute waits on that flag.
        NguiDisableInput(false);
        UIMgr.Instance.Open(EUIPage.UI_Technology, null);
        StartCoroutine(BtnExcute(_id));
    }

    /// <summary>
    /// Turns mouse and touch on the event camera on or off, and keeps trainToJump as the opposite.
    /// If there is no event handler, nothing changes.
    /// </summary>
    private void NguiDisableInput(bool use)
    {
        if (UICamera.eventHandler != null)
        {
            if (currUiCamera == null)
            {
                currUiCamera = UICamera.eventHandler.GetComponent<UICamera>();
            }
            currUiCamera.useMouse = use;
            currUiCamera.useTouch = use;
            trainToJump = !use;
        }
    }

    /// <summary>
    /// 跳转研究所科技页面模拟点击 选中的科技
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    private IEnumerator BtnExcute(string _id)
    {
        // Polls each frame while the public static trainToJump is true, so the technology page
        // must clear it for the code below to run.
        while (trainToJump)
        {
           yield return null;
        }
        // 跳转研究所科技页面完毕，模拟点击 选中的科技进入详细页面
        Transform idObj = GameObject.Find(_id).transform;
        // Simulates a tap on the technology entry's main button, then turns input back on and
        // closes this screen.
        var btnGoTo = idObj.transform.Find("main_bg").GetComponent<UIButton>();
        if(btnGoTo)
        {
            NguiDisableInput(true);
            EventDelegate.Execute(btnGoTo.onClick);
            UIMgr.Instance.Close(EUIPage.UI_Training);
        }
    }

    /// <summary>
    /// Runs on every unit switch. The old fire and slider handlers are cleared first so they do not
    /// pile up, then five stat rows are rebuilt and the handlers are bound again for the current
    /// unit.
    /// </summary>
    private void SetDetailInfo()
    {
        InfoPanTitle.text = I18N.T("army_details");
        Btn_Fire.onClick.Clear();
        setButtonDisable(Btn_Fire);
        An_AD_Silder.value = 0;
        An_AD_Silder.onChange.Clear();

        // Old rows are removed right away, before Reposition lays out the new ones.
        An_Data_Grid.transform.RemoveAllChildImmediate();
        UserCastleInfo vCInfo = DataMgr.Instance.GetCurCastleInfo();
        if (vCInfo == null) { return; }
        Dictionary<string, string> vaDic = ConfigMgr.Instance.getLine(SelArmyID, "fight_arms");
        for (int i = 0; i < 5; i++)
        {
            GameObject vGoTmp = GameObject.Instantiate(An_Data_Group.gameObject) as GameObject;
            if (vGoTmp == null)
            {
                Log.Log.ETag(GetType().Name, "预制克隆失败:An_Data_Group.gameObject");
                continue;
            }
            vGoTmp.transform.SetParent(An_Data_Grid.transform, false);
            var Ul = getElement<UILabel>(vGoTmp.transform, "Bg1/Label_Name");
            var Ull = getElement<UILabel>(vGoTmp.transform, "Bg1/Label_Number");
            var Ull2 = getElement<UILabel>(vGoTmp.transform, "Bg2/Label_Name");
            var Ull3 = getElement<UILabel>(vGoTmp.transform, "Bg2/Label_Number");
            switch (i)
            {
                case 0:
                    Ul.text = I18N.T("army_details_1");
                    Ull.text = vaDic["hp"];
                    Ull2.text = I18N.T("army_details_6");
                    Ull3.text = vaDic["weight"];
                    break;
                case 1:
                    Ul.text = I18N.T("army_details_2");
                    // The attack value goes in the row that matches atktype: type "1" shows it
                    // here and type "2" in the next row; the other row shows 0.
                    Ull.text = vaDic["atktype"].StartsWith("1") ? vaDic["atk"] : "0";

                    Ull2.text = I18N.T("army_details_7");
                    Ull3.text = vaDic["speed"];
                    break;
                case 2:
                    Ul.text = I18N.T("army_details_3");
                    Ull.text = vaDic["atktype"].StartsWith("2") ? vaDic["atk"] : "0";

                    Ull2.text = I18N.T("army_details_8");
                    Ull3.text = vaDic["fightvalue"];
                    break;
                case 3:
                    Ul.text = I18N.T("army_details_4");
                    Ull.text = vaDic["def1"];

                    Ull2.text = I18N.T("army_details_9");
                    Ull3.text = SelArmyMaxNum.ToString("N0");
                    break;
                case 4:
                    Ul.text = I18N.T("army_details_5");
                    Ull.text = vaDic["def2"];
                    Ull2.text = I18N.T("army_details_10");
                    Ull3.text = vaDic["Maintenancecosts"];
                    break;
                default:
                    break;
            }
        }
        An_Data_Grid.Reposition();
        var v_DetSilderOnchange = new EventDelegate(this, "DetSilderOnchange");
        // The owned count is fixed into the handler at bind time. If SelArmyMaxNum changes later,
        // the handler is stale until SetDetailInfo runs again.
        v_DetSilderOnchange.parameters[0] = new EventDelegate.Parameter(SelArmyMaxNum);
        An_AD_Silder.onChange.Add(v_DetSilderOnchange);

        EventDelegate v_SendFireMsgOnClick = new EventDelegate(this, "Btn_SendFireMsg");
        Btn_Fire.onClick.Add(v_SendFireMsgOnClick);
    }

    /// <summary>
    /// 遣散面板上的滑块改变事件
    /// </summary>
    /// <param name="num">当前最大数量</param>
    private void DetSilderOnchange(int num)
    {
        // Same pattern as ResSliderOnChange: the slider scales the bound count, enables Fire only
        // for a positive count, and writes the input unless the player is typing into an empty
        // field.
        int vCount = UIUsefulTool.ConvertFloatToInt(An_AD_Silder.value * num);
        if (vCount > 0 && !Btn_Fire.isEnabled)
        {
            setButtonEnable(Btn_Fire);
        }
        else if (vCount <= 0 && Btn_Fire.isEnabled)
        {
            setButtonDisable(Btn_Fire);
        }
        if (Input_FireNum.value != string.Empty || (!Input_FireNum.isSelected && Input_FireNum.value == string.Empty))
        {
            Input_FireNum.value = vCount.ToString();
        }
    }

    /// <summary>
    /// 遣散面板上input组件里的数字改变;
    /// </summary>
    public void SelFireNumChange()
    {
        // Mirrors InputNumChange for dismissing: an empty field or '-' zeroes the slider, and
        // values are clamped to SelArmyMaxNum.
        if (Input_FireNum.value == string.Empty || Input_FireNum.value.Contains("-"))
        {
            An_AD_Silder.value = 0;
            return;
        }
        int num = int.Parse(Input_FireNum.value);
        if (num > SelArmyMaxNum)//预防输入的数字大于现有数量
        {
            Input_FireNum.value = SelArmyMaxNum.ToString();
            num = SelArmyMaxNum;
        }
        float vValue = num / (float)SelArmyMaxNum;
        An_AD_Silder.value = vValue;

    }
    #endregion

    /// <summary>
    /// 部队/陷阱 Toggle方法事件
    /// </summary>
    /// <param name="toggle"></param>
    public void TrainNorToggle(bool toggle)
    {
        // Switching between the normal and special tabs returns the troop list to its start.
        TroopScrollView.ResetPosition();
    }

    /// <summary>
    /// 关闭详细面板
    /// </summary>
    private void CloseDetail()
    {
        // Restores the troop title and re-anchors the extended camera to the training anchors.
        ArmyDetailPanel.SetActive(false);
        InfoPanTitle.text = I18N.T("66");
        UIMgr.Instance.SetExtendCameraAnchor(An_MD_Left.transform, An_MD_Rigth.transform);
    }

   

    /// <summary>
    /// False means the next onFinished comes from a CenterOn made in code and is ignored. The first
    /// ignored call sets it back to true, so later finishes from drags change the selection.
    /// </summary>
    bool _triggerCenterFinished;
    private void OnCenterChildFinished()
    {
        Log.Log.DTag(GetType().Name, "OnCenterChildFinished,_triggerCenterFinished:{0}", _triggerCenterFinished);
        if (!_triggerCenterFinished)
        {
            _triggerCenterFinished = true;
            return;
        }
        if (CenterChild != null && CenterChild.centeredObject)
        {
            if (UIMgr.Instance.isExCamPlaying) { return; }
            // The sibling index equals the ArmyList index, because InitArmyModelList adds one page
            // per entry in order. While the extended camera animation plays, the drag result is
            // ignored.
            CurAmryIndex = CenterChild.centeredObject.transform.GetSiblingIndex();
            SelArmyID = ArmyList[CurAmryIndex];
            Log.Log.DTag(GetType().Name, "当前兵种的索引为:{0},兵种id为:{1}", CurAmryIndex, SelArmyID);
            UpdateInfo();
        }

    }

    private void BtnEventSlideToLeft()
    {
        if (UIMgr.Instance.isExCamPlaying) { return; }
        // The arrow for this direction is hidden on the first page, so the index stays in range.
        // The flag is cleared so this CenterOn's onFinished does not select a second time.
        CurAmryIndex--;
        SelArmyID = ArmyList[CurAmryIndex];
        var tran = _dicArmyNodel[SelArmyID];
        _triggerCenterFinished = false;
        CenterChild.CenterOn(tran);
        UpdateInfo();
    }
    private void BtnEventSlideToRight()
    {
        if (UIMgr.Instance.isExCamPlaying) { return; }
        CurAmryIndex++;
        SelArmyID = ArmyList[CurAmryIndex];
        var tran = _dicArmyNodel[SelArmyID];
        _triggerCenterFinished = false;
        CenterChild.CenterOn(tran);
        UpdateInfo();
    }
    /// <summary>
    /// Shows only the arrows that have a neighbor page; with one unit both are hidden. It then
    /// refreshes the training and detail panes for SelArmyID.
    /// </summary>
    private void UpdateInfo()
    {
        if (CurAmryIndex == 0)
        {
            Btn_AViewLeft.gameObject.SetActive(false);
            Btn_AViewRight.gameObject.SetActive(MaxAmryIndex > 0);
        }
        else if (CurAmryIndex == MaxAmryIndex)
        {
            Btn_AViewRight.gameObject.SetActive(false);
            Btn_AViewLeft.gameObject.SetActive(true);
        }
        else
        {
            Btn_AViewLeft.gameObject.SetActive(true);
            Btn_AViewRight.gameObject.SetActive(true);
        }

        ShowResInfo();
        SetDetailInfo();
    }

    private void TimeBarFinish(CoreEvent<BarInfo> e)
    {
        // Acts only when the finished bar is the one shown here, and hides the queue panel.
        if (TrainingBar.Bar_Value == e.Data)
        {
            IsTrainingPan.SetActive(false);
            StartCoroutine(DelayShow());
        }
    }

    /// <summary>
    /// Moves both tables to their no-queue positions and switches them off for one frame before
    /// showing the current menu's table again. It then asks the server for fresh army data.
    /// </summary>
    IEnumerator DelayShow()
    {
        InfoPanTrain.transform.localPosition = new Vector3(0, 90);
        InfoPanTrap.transform.localPosition = Vector3.zero;
        InfoPanTrain.gameObject.SetActive(false);
        InfoPanTrap.gameObject.SetActive(false);
        yield return null;
        if (isTroopMenu)
        {
            InfoPanTrain.gameObject.SetActive(true);
            InfoPanTrap.gameObject.SetActive(false);
        }
        else
        {
            InfoPanTrain.gameObject.SetActive(false);
            InfoPanTrap.gameObject.SetActive(true);
        }
        NetMgr.Instance.UINetCastleMsg.Send_ArmyInfo_Request(
            DataMgr.CCastleGuid, isTroopMenu ? TimeQueueType.Troop : TimeQueueType.Trap);
    }

    /// <summary>
    /// Handles MaxBar by making the queue bar refresh its movement.
    /// </summary>
    private void OnRefreshProgressBar(CoreEvent<int> e)
    {
        TrainingBar.RefreshMove(true);
    }

    /// <summary>
    /// Finds the list entry named by the task id, scrolls to it as the fraction index / count, so
    /// entry 3 of 12 gives 0.25, and points the tutorial hand at its picture.
    /// </summary>
    private void Show_Guide_item()
    {
        Transform v_Transform = null;
        int seltori = 0;
        for (int i = 0; i < list_items.Count; i++)
        {
            if (list_items[i].name == m_Task_id + "")
            {
                v_Transform = list_items[i].transform.FindChild("Pic");
                seltori = i;
                break;
            }
        }
        if (v_Transform != null)
        {
            TrapScrollView.SetDragAmount(0, (float)seltori / (float)list_items.Count, false);
            TaskGuideMgr.Instance.GetLargeHandle(LargeGuideHandler.HandleStyle.Trainning, 1000, v_Transform);
        }
    }

    private void Btn_SendFireMsg()
    {
        int vCount = 0;
        // As with training, a non-numeric field sends a count of 0.
        int.TryParse(Input_FireNum.value, out vCount);
        Log.Log.W("UITraining    Btn_SendFireMsg() Send_TrainOrTrap_Request");
        EventMgr.Instance.AddEventListener<bool>(ECoreEventType.SendData, MsgFireNet);
        // The last argument 1 marks a dismiss; the reply goes to MsgFireNet through the SendData
        // listener added just above.
        NetMgr.Instance.UINetCastleMsg.Send_TrainOrTrap_Request(DataMgr.CCastleGuid,
            this.SelArmyID, vCount, DataMgr.Instance.CSGridInfo.CityLandID, 1);
            
    }

    /// <summary>
    /// On the first SendData reply after a dismiss, it stops listening, asks for fresh army data,
    /// and closes the training panel while leaving the screen open.
    /// </summary>
    private void MsgFireNet(CoreEvent<bool> e)
    {
        Debug.Log("DFDFD");
        EventMgr.Instance.RemoveEventListener<bool>(ECoreEventType.SendData, MsgFireNet);
        NetMgr.Instance.UINetCastleMsg.Send_ArmyInfo_Request(
            DataMgr.CCastleGuid, isTroopMenu ? TimeQueueType.Troop : TimeQueueType.Trap);
        CloseTraining();
        
    }
}
