/*
 * Builds a "more" menu panel on top of an asset loaded from "ui.ab", showing feature buttons and,
 * for players with more than one main castle, a city switcher. fillContent creates every button
 * from the "city_interior" config table: one set in the main tool table, filtered by
 * CheckCondition, and a recent-use set rebuilt from per-user PlayerPrefs timestamps, newest first.
 * Each button's "sprNum" badge is stored in sprDictionary, and the two count refreshers find
 * badges by the parent button's name, which is the table row key. Data-change events refresh these
 * counts while the listeners are attached. Clicking a feature runs the handler named in the row's
 * Interface column, and most handlers record the time of use through SaveOperFunKey, which keeps
 * at most four stored keys by evicting the oldest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Badge wrapper around a label found at numPath under trans. It starts hidden, so nothing shows
/// until a positive count arrives.
/// </summary>
public class RedPotCount : UiComponent
{
    private readonly UILabel _lblNum;

    public RedPotCount(Transform trans, string numPath)
        : base(trans)
    {
        _lblNum = GetElement<UILabel>(numPath);
        Hide();
    }

    /// <summary>
    /// Only a positive num is formatted and shown. Zero or a negative value hides the whole
    /// component instead of showing "0".
    /// </summary>
    public void SetNum(int num)
    {
        if (num > 0)
        {
            _lblNum.text = UnityEngineExtends.Format_Num(num);
            Show();
        }
        else
        {
            Hide();
        }
    }
}

/// <summary>
/// Lifecycle: Open starts the asset load, onLoadRes handles the loaded objects, and fillContent
/// builds the content. Listeners are added and removed through the
/// addEventListener/removeEventListener overrides.
/// </summary>
public class UIMoreMenu : UIBase
{
    #region 成员变量

    private UIScrollView FunBtnView;
    private UITable FunBtnTable;

    private GameObject ComPanel;
    private UIScrollView ComBtnView;
    private UIGrid ComBtnGrid;

    private GameObject CityPanel;
    private UIGrid CityGrid;

    private GameObject FunBtnItem;
    private GameObject CityFunItem;

    /// <summary>
    /// Holds the "sprNum" badge of every button created in both panels. A feature shown in both
    /// panels therefore has two entries, and both get updated. It stays null until InitFields runs,
    /// and the count refreshers return early while it is null.
    /// </summary>
    private List<Transform> sprDictionary;
    private readonly string UIAssetName = "MorePanelUI";
    /// <summary>
    /// VIP-time state for OnVipTimeChanged: -1 until the first change is seen, then the last
    /// positive VIPTime, or 0 after VIP time has run out.
    /// </summary>
    private long _time = -1;
    #endregion 成员变量

    public UIMoreMenu()
    {
    }

    /// <summary>
    /// Returning goes through CloseMoreMenu, so closing this way also raises event 248, the same as
    /// closing from a handler.
    /// </summary>
    public override void ClickReturnBack()
    {
        CloseMoreMenu();
    }

    #region 父类回调重写
    public override void Open(UIData uidata, System.Object data = null)
    {
        base.Open(uidata, data);
        // onLoadRes is the callback for the "MorePanelUI" asset request.
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }

    protected override void onLoadRes(List<GameObject> gos)
    {
        base.onLoadRes(gos);
        // Event 352 is raised with true here and again in Dispose.
        EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(352, true));
    }

    #region fillContent及相关回调
    protected override void addEventListener()
    {
        AddRedPotListener();
    }

    /// <summary>
    /// InitFields has to run first: it creates sprDictionary and resolves the panels and templates
    /// that the builders use. The count refreshes come last so the badges they look for already
    /// exist.
    /// </summary>
    protected override void fillContent()
    {
        InitFields();
        SetFunBtnPanel();
        SetComPanel();
        Upadte_Task_Count();
        Upadte_Magic_Count();
    }

    protected override void handleLanguage()
    {
    }

    protected override void removeEventListener()
    {
        RemoveRedPotListener();
    }

    protected override void afterFillContent()
    {
    }
    #endregion

    /// <summary>
    /// Drops references to panels, grids and templates, raises event 352, and then lets the base
    /// class finish disposal.
    /// </summary>
    public override void Dispose()
    {
        FunBtnView = null;
        FunBtnTable = null;

        ComPanel = null;
        ComBtnView = null;
        ComBtnGrid = null;

        CityPanel = null;
        CityGrid = null;

        FunBtnItem = null;
        CityFunItem = null;
        EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(352, true));
        base.Dispose();
    }

    #endregion 父类回调重写

    #region UI逻辑方法

    private void InitFields()
    {
        // A new list on every fill, so badges are collected only from the buttons built in this
        // fill.
        sprDictionary = new List<Transform>();

        FunBtnView = getElement<UIScrollView>("ToolsPanel/ScrollView");
        FunBtnTable = getElement<UITable>("ToolsPanel/ScrollView/ToolsGrid");

        ComPanel = getChild("ComPanel").gameObject;
        ComBtnView = getElement<UIScrollView>(ComPanel.transform, "UsedView");
        ComBtnGrid = getElement<UIGrid>(ComPanel.transform, "UsedView/ToolsGrid");
        UILabel lb =  getElement<UILabel>(ComPanel.transform, "Slider/Label");
        lb.text = I18N.T("city_interior_info_1");

        CityPanel = getChild("CityPanel").gameObject;
        lb = getElement<UILabel>(CityPanel.transform, "Slider/Label");
        lb.text = I18N.T("choose_city");

        CityGrid = getElement<UIGrid>(CityPanel.transform, "CityGrid");

        FunBtnItem = getChild("ToolItem").gameObject;
        CityFunItem = getChild("CityItem").gameObject;

        // Shows the current server UTC time once, with pattern "UTC:yyyy-MM-dd HH:mm:ss". The
        // label does not tick afterwards.
        getElement<UILabel>("Lab_Time").text = string.Format("UTC:{0}", DateTimeUtil.GetCurrentServerUTCTime().ToString("yyyy-MM-dd HH:mm:ss"));
    }

    /// <summary>
    /// Handler for event 324. It ignores every button except BtnMore, and even then refreshes only
    /// the magic badges, not the task badges.
    /// </summary>
    private void Upadte_Item_Count(CoreEvent<EButton> e)
    {
        EButton btn = e.Data;
        if (btn != EButton.BtnMore)
        { return; }

        Upadte_Magic_Count();
    }

    /// <summary>
    /// Must stay in step with RemoveRedPotListener. Every handler added here is removed there, so
    /// closing the menu stops the refreshes.
    /// </summary>
    private void AddRedPotListener()
    {
        EventSysteam.OnBriefDataChanged += OnBriefDataChanged;
        EventSysteam.OnVipTimeChanged += OnVipTimeChanged;
        EventSysteam.OnLeaveOrJoinAlliance += OnLeaveOrJoinAlliance;
        EventMgr.Instance.AddEventListener<EButton>(324, Upadte_Item_Count);
    }

    private void RemoveRedPotListener()
    {
        EventSysteam.OnBriefDataChanged -= OnBriefDataChanged;
        EventSysteam.OnVipTimeChanged -= OnVipTimeChanged;
        EventSysteam.OnLeaveOrJoinAlliance -= OnLeaveOrJoinAlliance;
        EventMgr.Instance.RemoveEventListener<EButton>(324, Upadte_Item_Count);
    }

    private void OnBriefDataChanged()
    {
        Upadte_Task_Count();
    }

    /// <summary>
    /// Refreshes task badges only when VIP status changes. Trace: _time -1, VIPTime 3600 gives a
    /// refresh and _time 3600. VIPTime 3500 next gives no refresh. VIPTime 0 sets _time to 0 and
    /// refreshes. VIPTime 7200 later refreshes and stores 7200.
    /// </summary>
    private void OnVipTimeChanged()
    {
        if (_time == -1)
        {
            Upadte_Task_Count();
            _time = DataMgr.Instance.UserData.VIPTime;
            return;
        }
        // VIP was active and still is, so the task total cannot have changed through the VIP term.
        if (_time > 0 && DataMgr.Instance.UserData.VIPTime > 0) { return; }
        if (_time > 0 && DataMgr.Instance.UserData.VIPTime <= 0)
        {
            _time = 0;
            Upadte_Task_Count();
            return;
        }
        // VIP was already off and still is, so no refresh.
        if (_time == 0 && DataMgr.Instance.UserData.VIPTime <= 0) { return; }
        Upadte_Task_Count();
        _time = DataMgr.Instance.UserData.VIPTime;
        return;
    }

    private void OnLeaveOrJoinAlliance()
    {
        Upadte_Task_Count();
    }

    /// <summary>
    /// Updates the badges of buttons whose row key is "9". The total adds four parts: 1 if
    /// FirstFinishedTask is non-zero, daily tasks, alliance tasks only when in a league, and VIP
    /// tasks only while VIPTime is positive. Example: first task set, 2 daily runs left, no league,
    /// a pending VIP reward gives 1+2+0+1 = 4.
    /// </summary>
    private void Upadte_Task_Count()
    {
        if (sprDictionary == null) { return; }

        List<Transform> SprTransformList = sprDictionary.FindAll(x => x.parent.name == "9");

        int CountOne = DataMgr.Instance.TaskMgr.FirstFinishedTask == 0 ? 0 : 1;
        int CountTwo = GetTaskCount(TaskType.DailyTask);
        int CountThree = (DataMgr.Instance.LeagueData.SelfLeagueID > 0) ? GetTaskCount(TaskType.AllianceTask) : 0;
        int CountFour = (DataMgr.Instance.UserData.VIPTime > 0) ? GetTaskCount(TaskType.VipTask) : 0;
        int totalCount = CountOne + CountTwo + CountThree + CountFour;

        for (int i = 0, length = SprTransformList.Count; i < length; i++)
        {
            Transform sprTran = SprTransformList[i];
            // Unity's overloaded bool check also skips badges whose object was destroyed.
            if (!sprTran) { continue; }
            // A zero total hides the badge. The label is still rewritten but stays invisible.
            sprTran.gameObject.SetActive(totalCount > 0);
            UILabel label = sprTran.Find("lbl_Num").GetComponent<UILabel>();
            label.text = UnityEngineExtends.Format_Num(totalCount);
        }
    }

    /// <summary>
    /// Per task type: no brief data counts 0, and any pending reward counts exactly 1. Otherwise
    /// the remaining runs count, but only when no task is in progress. Example: reward 0, doing 0,
    /// surplus 3 gives 3; with doing 1 it gives 0.
    /// </summary>
    public static int GetTaskCount(TaskType taskType)
    {
        int count = 0;
        TaskBriefData data = DailyTaskMgr.Instance.GetBriefData(taskType);
        if (data == null) { }
        else if (data.reward > 0)
        { count = 1; }
        else { count = (data.doing == 0) ? (int)data.surplus : 0;//只显示剩次数
        }
        
        return count;
    }

    /// <summary>
    /// Same badge update as the task count, but for row key "20". The total is the sum of the two
    /// magic tip counters.
    /// </summary>
    private void Upadte_Magic_Count()
    {
        if (sprDictionary == null) { return; }

        List<Transform> SprTransformList = sprDictionary.FindAll(x => x.parent.name == "20");
        int totalCount = DataMgr.Instance.TipsDataMgr.MagicPowerTipsNum + DataMgr.Instance.TipsDataMgr.MagicReadyTipsNum;

        for (int i = 0, length = SprTransformList.Count; i < length; i++)
        {
            Transform sprTran = SprTransformList[i];
            if (!sprTran) { continue; }
            sprTran.gameObject.SetActive(totalCount > 0);
            UILabel label = sprTran.Find("lbl_Num").GetComponent<UILabel>();
            label.text = UnityEngineExtends.Format_Num(totalCount);
        }
    }

    /// <summary>
    /// With more than one main castle, the city panel is shown and the recent-use panel sits at y
    /// -94. Otherwise the city panel is hidden and the recent panel moves to y -379. Feature
    /// buttons are built in both cases.
    /// </summary>
    private void SetFunBtnPanel()
    {
        int CurCastleCount = DataMgr.Instance.GetCastleCount((int)CastleType.Main);
        if (CurCastleCount > 1)
        {
            ComPanel.transform.localPosition = new Vector3(0, -94, 0);
            CityPanel.SetActive(true);
            List<UserCastleInfo> curCastles = DataMgr.Instance.CastlesInfo;
            UILabel lblPos = null;
            UISprite sprPic = null;
            // One entry per castle in CastlesInfo, cloned from the CityItem template.
            for (int j = 0; j < curCastles.Count; j++)
            {
                GameObject city = UnityEngine.Object.Instantiate(CityFunItem) as GameObject;
                getElement<UILabel>(city.transform, "lbl_Name").text = curCastles[j].Name;
                getElement<UILabel>(city.transform, "Level/Label").text = curCastles[j].Level.ToString();
                lblPos = getElement<UILabel>(city.transform, "lbl_Pos");
                sprPic = getElement<UISprite>(city.transform, "spr_Pic");
                // The city picture comes from the "icon" column of the "city_level" config row for
                // the castle's level.
                sprPic.spriteName = ConfigMgr.Instance.getValue(curCastles[j].Level, "icon", "city_level");
                // Normal castles show their K/X/Y position in white. Dead and moving castles are
                // drawn black with a red status text. Any other state keeps the template's colour
                // and text.
                switch (curCastles[j].State)
                {
                    case CastleState.Normal:
                        sprPic.color = Color.white;
                        lblPos.text = UIUsefulTool.FormatKXYPos(curCastles[j].KingID, curCastles[j].PosX, curCastles[j].PosY);
                        break;

                    case CastleState.Dead:
                        sprPic.color = Color.black;
                        lblPos.text = UIUsefulTool.AddTextColor(I18N.T("player_info_23"), TextColor.red);
                        break;

                    case CastleState.Move:
                        sprPic.color = Color.black;
                        lblPos.text = UIUsefulTool.AddTextColor(I18N.T("player_info_24"), TextColor.red);
                        break;
                }

                // Marks the castle whose GUID is the current castle.
                bool isSelect = curCastles[j].GUID == DataMgr.CCastleGuid;
                getChild(city.transform, "select").gameObject.SetActive(isSelect);

                // EventDelegate finds the method by the name string "ChangeCity", so renaming that
                // method requires changing this string too. The castle becomes its single
                // argument.
                EventDelegate mAddDel = new EventDelegate(this, "ChangeCity");
                mAddDel.parameters[0] = new EventDelegate.Parameter(curCastles[j]);
                getElement<UIButton>(city.transform, "cityBg").onClick.Add(mAddDel);

                UIUsefulTool.SetGridChild(city, CityGrid.transform, true);
            }
            // Pads the grid to three slots with empty placeholders. Example: 2 castles give 1
            // placeholder, and 3 or more give none.
            for (int i = 0; i < 3 - curCastles.Count; i++)
            {
                GameObject city = UnityEngine.Object.Instantiate(CityFunItem) as GameObject;
                getChild(city.transform, "lbl_Name").gameObject.SetActive(false);
                getChild(city.transform, "Level").gameObject.SetActive(false);
                getChild(city.transform, "lbl_Pos").gameObject.SetActive(false);
                getChild(city.transform, "spr_Pic").gameObject.SetActive(false);
                getChild(city.transform, "none_Pic").gameObject.SetActive(true);
                UIUsefulTool.SetGridChild(city, CityGrid.transform, true);
            }
        }
        else {
            CityPanel.SetActive(false);
            ComPanel.transform.localPosition = new Vector3(0, -379, 0);
        }

        //功能入口（城内）
        Dictionary<string, Dictionary<string, string>> tableData = ConfigMgr.Instance.getTable("city_interior");

        // Each table key becomes the button's name. This is what lets the badge filters match "9"
        // and "20" against the parent name.
        List<string> keys = new List<string>(tableData.Keys);
        Dictionary<string, string> funline = null;
        for (int i = 0; i < keys.Count; i++)
        {
            funline = tableData[keys[i]];
            //判断按键出现条件
            if (!CheckCondition(funline)) { continue; }

            //创建功能按钮
            GameObject btn = UnityEngine.Object.Instantiate(FunBtnItem) as GameObject;
            // Rows that fail CheckCondition get no button, so they also get no badge and are never
            // counted.
            btn.name = keys[i];

            // Every button must have a "sprNum" child. It is registered for count updates and
            // starts hidden.
            Transform spr = btn.transform.Find("sprNum");
            sprDictionary.Add(spr);
            spr.gameObject.SetActive(false);

            //根据不同的功能初始化btn显示
            SetFunBtnInfo(btn, I18N.T(funline["key_name"]), funline["icon"], funline["Interface"], keys[i]);

            //mTable加入btn并居中
            UIUsefulTool.SetGridChild(btn, FunBtnTable.transform, true);
        }

        //入口调试方法
        if (GameMgr.Instance.m_prefsCfg.debugMenu == 1)
        {
            // Appears only when the debug preference equals 1. It reuses the icon of the last row
            // read by the loop above and calls city_interior_fun_debug.
            GameObject btn = UnityEngine.Object.Instantiate(FunBtnItem) as GameObject;
            btn.name = "999999";
            Transform spr = btn.transform.Find("sprNum");
            sprDictionary.Add(spr);
            spr.gameObject.SetActive(false);
            //根据不同的功能初始化btn显示
            SetFunBtnInfo(btn, "调试按钮", funline["icon"], "city_interior_fun_debug", "999999");

            //mTable加入btn并居中
            UIUsefulTool.SetGridChild(btn, FunBtnTable.transform, true);
        }

        // Lays out the table once, after all buttons have been added.
        FunBtnTable.Reposition();
    }

    /// <summary>
    /// fun is the handler name, taken from the table's Interface column or given explicitly for the
    /// debug button. funKey is the row key passed to that handler, whose single string parameter
    /// matches it.
    /// </summary>
    private void SetFunBtnInfo(GameObject btn, string name, string icon, string fun, string funKey)
    {
        if (btn != null)
        {
            btn.GetComponent<UISprite>().spriteName = icon;
            getElement<UILabel>(btn.transform, "lbl_TName").text = name;
            setButtonClickEvent(btn.GetComponent<UIButton>(), this, fun, funKey);
        }
    }

    /// <summary>
    /// Clicking the current castle or any castle not in Normal state does nothing. The exception is
    /// a dead castle, which shows a notice with its name. For a valid target, event 248 is raised
    /// and a switch request is sent with the castle's GUID.
    /// </summary>
    private void ChangeCity(UserCastleInfo city)
    {
        if (city.GUID == DataMgr.CCastleGuid || city.State != CastleState.Normal)
        {
            if (city.State == CastleState.Dead)
            {
                UIMgr.Instance.AddMainUINotify(string.Format(I18N.T("prompt_info_58"), city.Name));
            }
            return;
        }
        EventMgr.Instance.DispatchEvent<int>(new CoreEvent<int>(248, (int)EButton.BtnMore));
        NetMgr.Instance.UINetCastleMsg.Send_Switch_City_Request(city.GUID, true, false);
    }

    private void city_interior_fun_explain(string funKey)
    {
    }

    private void city_interior_fun_debug(string funKey)
    {
        UIMgr.Instance.Open(EUIPage.UI_Debug);
    }

    /// <summary>
    /// Features handled like this one only show the message_2 notice and record the use. The menu
    /// stays open.
    /// </summary>
    private void city_interior_fun_feedback(string funKey)
    {
        UIMgr.Instance.AddMainUINotify(I18N.T("message_2"));
        SaveOperFunKey(funKey);
    }

    private void city_interior_fun_bbs(string funKey)
    {
        UIMgr.Instance.AddMainUINotify(I18N.T("message_2"));
        SaveOperFunKey(funKey);
    }

    /// <summary>
    /// Records the use before opening account binding and closing the menu.
    /// </summary>
    private void city_interior_fun_accounts(string funKey)
    {
        SaveOperFunKey(funKey);
        UIMgr.Instance.Open(EUIPage.UI_Account_Bind);
        CloseMoreMenu();
    }

    private void city_interior_fun_player_data(string funKey)
    {
        SaveOperFunKey(funKey);
        UIMgr.Instance.Open(EUIPage.UI_PlayerInfo, DataMgr.Instance.UserData.UserID);
        CloseMoreMenu();
    }

    private void city_interior_fun_recommend_friends(string funKey)
    {
        UIMgr.Instance.AddMainUINotify(I18N.T("message_2"));
        SaveOperFunKey(funKey);
    }

    private void city_interior_fun_city_info(string funKey)
    {
        UIMgr.Instance.Open(EUIPage.UI_CityView);
        SaveOperFunKey(funKey);
        CloseMoreMenu();
    }

    private void city_interior_fun_hero(string funKey)
    {
        SaveOperFunKey(funKey);
        UIMgr.Instance.Open(EUIPage.UI_HeroList);
        HeroMgr.Instance.IsMainMoreIn = true;
        CloseMoreMenu();
    }

    /// <summary>
    /// The use is recorded even when there is no barracks, in which case nothing else happens. The
    /// first Vctor2 value is 0 here and 1 in the trap-making handler.
    /// </summary>
    private void city_interior_fun_train_army(string funKey)
    {
        SaveOperFunKey(funKey);
        CityBuildInfo build = DataMgr.Instance.GetHighestLvBuild(BuildingType.btype_barracks);
        if (build != null)
        {
            DataMgr.Instance.CSGridInfo.CityLandID = build.LandID;
            DataMgr.Instance.CSGridInfo.Build = build;
            UIMgr.Instance.Open(EUIPage.UI_Training, new Vctor2(0, (int)TrapBuffType.bufftype_none));
            CloseMoreMenu();
        }
    }

    private void city_interior_fun_making_trap(string funKey)
    {
        SaveOperFunKey(funKey);
        CityBuildInfo build = DataMgr.Instance.GetHighestLvBuild(BuildingType.btype_armory);
        if (build != null)
        {
            DataMgr.Instance.CSGridInfo.CityLandID = build.LandID;
            DataMgr.Instance.CSGridInfo.Build = build;
            UIMgr.Instance.Open(EUIPage.UI_Training, new Vctor2(1, (int)TrapBuffType.bufftype_none));
            CloseMoreMenu();
        }
    }

    /// <summary>
    /// Opens treatment for the highest-level hospital. Without one, a prompt_info_11 notice is
    /// shown. The use is recorded in both cases.
    /// </summary>
    private void city_interior_fun_treatment(string funKey)
    {
        CityBuildInfo build = DataMgr.Instance.GetHighestLvBuild(BuildingType.btype_hospital);
        if (build != null)
        {
            DataMgr.Instance.CSGridInfo.CityLandID = build.LandID;
            DataMgr.Instance.CSGridInfo.Build = build;
            UIMgr.Instance.Open(EUIPage.UI_TreatArmy, TreatType.Army);
            CloseMoreMenu();
        }
        else
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("prompt_info_11"));
        }
        SaveOperFunKey(funKey);
    }

    private void city_interior_fun_repair(string funKey)
    {
        CityBuildInfo build = DataMgr.Instance.GetHighestLvBuild(BuildingType.btype_wall);
        if (build != null)
        {
            DataMgr.Instance.CSGridInfo.CityLandID = build.LandID;
            DataMgr.Instance.CSGridInfo.Build = build;
            UIMgr.Instance.Open(EUIPage.UI_TreatArmy, TreatType.Trap);
            CloseMoreMenu();
        }
        else
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("prompt_info_11"));
        }
        SaveOperFunKey(funKey);
    }

    private void city_interior_fun_forging(string funKey)
    {
        UIMgr.Instance.AddMainUINotify(I18N.T("message_2"));
        SaveOperFunKey(funKey);
    }

    /// <summary>
    /// With no march bars in the current castle's march queue, the handler shows a notice and
    /// returns before recording the use.
    /// </summary>
    private void city_interior_fun_march_management(string funKey)
    {
        int marchCount = DataMgr.Instance.GetCurCastleInfo().GetTimeQueue(TimeQueueType.March).UIBars.Count;
        if (marchCount <= 0)
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("prompt_info_12"));
            return;
        }
        UIMgr.Instance.Open(EUIPage.UI_marchList);
        SaveOperFunKey(funKey);
        CloseMoreMenu();
    }

    private void city_interior_fun_research(string funKey)
    {
        CityBuildInfo build = DataMgr.Instance.GetHighestLvBuild(BuildingType.btype_institute);
        if (build != null)
        {
            DataMgr.Instance.CSGridInfo.CityLandID = build.LandID;
            DataMgr.Instance.CSGridInfo.Build = build;
            UIMgr.Instance.Open(EUIPage.UI_Technology);
            CloseMoreMenu();
        }
        else
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("prompt_info_13"));
        }
        SaveOperFunKey(funKey);
    }

    /// <summary>
    /// Needs a school building, but only sends the system info request for Research. It does not
    /// set CSGridInfo.
    /// </summary>
    private void city_interior_fun_system(string funKey)
    {
        CityBuildInfo build = DataMgr.Instance.GetHighestLvBuild(BuildingType.btype_school);
        if (build != null)
        {
            SystemDataMgr.Instance.System_Info_Request(OpenSystemType.Research);//系统学习
            CloseMoreMenu();
        }
        else
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("prompt_info_13"));
        }
        SaveOperFunKey(funKey);
    }

    private void city_interior_fun_adventure(string funKey)
    {
        UIMgr.Instance.AddMainUINotify(I18N.T("message_2"));
        SaveOperFunKey(funKey);
    }

    /// <summary>
    /// Points CSGridInfo at the highest-level mage tower before sending the request, so the grid
    /// info is already set when the reply arrives.
    /// </summary>
    private void city_interior_fun_magic(string funKey)
    {
        CityBuildInfo build = DataMgr.Instance.GetHighestLvBuild(BuildingType.btype_mage_tower);//魔法
        if (build != null)
        {
            DataMgr.Instance.CSGridInfo.CityLandID = build.LandID;
            DataMgr.Instance.CSGridInfo.Build = build;
            NetMgr.Instance.UINetMagicMsg.Send_Card_stars_Time_Request(302);
            CloseMoreMenu();
        }
        else
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("prompt_info_14"));
        }
        SaveOperFunKey(funKey);
    }

    private void city_interior_fun_holy(string funKey)
    {
        UIMgr.Instance.AddMainUINotify(I18N.T("message_2"));
        SaveOperFunKey(funKey);
    }

    /// <summary>
    /// Requires a league ID greater than 0 and LeagueCastle_State equal to 1. Each failure has its
    /// own notice, and the use is recorded either way.
    /// </summary>
    private void city_interior_fun_union_donation(string funKey)
    {
        if (DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueID > 0)
        {
            if (DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueCastle_State == 1)
            {
                NetMgr.Instance.NetMsgAllianceCastle.League_Donate_Info_Request(0, EUIPage.UI_Alliance_Donate_Res);
                CloseMoreMenu();
            }
            else
            { UIMgr.Instance.AddMainUINotify(I18N.T("prompt_info_80")); }
        }
        else
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("prompt_info_15"));
        }

        SaveOperFunKey(funKey);
    }

    private void city_interior_fun_union_hire(string funKey)
    {
        if (DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueID > 0)
        {
            AllianceBarracksData.Instance.Send_Barracks_Request();
            CloseMoreMenu();
        }
        else
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("prompt_info_16"));
        }
        SaveOperFunKey(funKey);
    }

    /// <summary>
    /// Unlike most handlers, this one records no use and shows no notice when the player has no
    /// league.
    /// </summary>
    private void city_interior_fun_union(string funKey)
    {
        if (DataMgr.Instance.LeagueData.SelfLeagueID != 0)
        {
            UIMgr.Instance.Open(EUIPage.UI_AllianceMain, DataMgr.Instance.LeagueData.SelfLeagueID);
            CloseMoreMenu();
        }
    }

    private void city_interior_fun_blog(string funKey)
    {
        UIMgr.Instance.AddMainUINotify(I18N.T("message_2"));
        SaveOperFunKey(funKey);
    }

    private void city_interior_fun_notice(string funKey)
    {
        UIMgr.Instance.AddMainUINotify(I18N.T("message_2"));
        SaveOperFunKey(funKey);
    }

    private void city_interior_fun_black_list(string funKey)
    {
        UIMgr.Instance.AddMainUINotify(I18N.T("message_2"));
        SaveOperFunKey(funKey);
    }

    private void city_interior_fun_option(string funKey)
    {
        UIMgr.Instance.Open(EUIPage.UI_SysteamSet);
        SaveOperFunKey(funKey);
        CloseMoreMenu();
    }

    private void city_interior_push_messages(string funKey)
    {
        UIMgr.Instance.Open(EUIPage.UI_Push_Message);
        SaveOperFunKey(funKey);
        CloseMoreMenu();
    }

    private void city_interior_fun_task(string funKey)
    {
        SaveOperFunKey(funKey);
        UIMgr.Instance.Open(EUIPage.UI_TaskEnter);
        CloseMoreMenu();
    }

    private void city_interior_fun_warehouse(string funKey)
    {
        UIMgr.Instance.AddMainUINotify(I18N.T("message_2"));
        SaveOperFunKey(funKey);
    }

    /// <summary>
    /// The menu closes before the use is recorded. SaveOperFunKey only touches PlayerPrefs, so this
    /// order does not matter.
    /// </summary>
    private void city_interior_fun_ranking(string funKey)
    {
        UIMgr.Instance.Open(EUIPage.UI_Ranking_Main);
        CloseMoreMenu();
        SaveOperFunKey(funKey);
    }

    private void city_interior_fun_search(string funKey)
    {
        UIMgr.Instance.Open(EUIPage.UI_Search);
        CloseMoreMenu();
        SaveOperFunKey(funKey);
    }

    private void city_interior_fun_makegoods(string funKey)
    {
        UIMgr.Instance.AddMainUINotify(I18N.T("message_2"));
        SaveOperFunKey(funKey);
    }

    #region 重置仅调试
    private void city_interior_restart(string funKey)
    {


        // Asks for confirmation and passes Reset as the result callback.
        UIMgr.Instance.PopupDialog(Reset, I18N.T("alliance_administration_11_1"), I18N.T("research_17"), I18N.T("research_16"),I18N.T("error_player_info_2"));


    }

    /// <summary>
    /// Only result 1 sends the role recreate request. Any other value just logs.
    /// </summary>
    private void Reset(int ret)
    {
        if (ret == 1)
        {
            Log.W("devtester UIMoreMenu 向服务器发送切换剧情引导状态的消息");
            NetMgr.Instance.Recreate_Role_Request();
        }
        else {
            Log.W("不重置");
        }
    }
    #endregion 重置

    //点击经常使用功能按钮时保存点击时间
    private void SaveOperFunKey(string key)
    {
        // The key joins the row key and the user ID with no separator. Example: row "9" and user
        // 1234 give "funKey_91234".
        string time_key = String.Format("funKey_{0}{1}", key, DataMgr.Instance.UserData.UserID);
        // Estimates current server time as the last ServerTime plus the seconds elapsed since
        // ServerTimeTick by Time.time. The ulong cast drops the fraction. Example: 1000 + (62.7 -
        // 50.0) gives 1012.
        ulong time = NetMgr.Instance.ServerTime + (ulong)(Time.time - NetMgr.Instance.ServerTimeTick);

        // A key that is already stored only gets a new timestamp, so the stored count does not
        // grow.
        if (PlayerPrefs.HasKey(time_key))
        {
            PlayerPrefs.SetString(time_key, time.ToString());
        }
        else
        {
            string key_name = string.Empty;
            Dictionary<string, Dictionary<string, string>> tableData = ConfigMgr.Instance.getTable("city_interior");
            List<string> keys = new List<string>(tableData.Keys);
            // Counts this user's stored keys across all table rows.
            int count = 0;
            for (int i = 0; i < keys.Count; i++)
            {
                key_name = String.Format("funKey_{0}{1}", keys[i], DataMgr.Instance.UserData.UserID);
                if (PlayerPrefs.HasKey(key_name))
                {
                    count++;
                }
            }

            // New keys are added freely until four exist. After that, each new key replaces the
            // oldest, keeping the count at four.
            if (count < 4)
            {
                PlayerPrefs.SetString(time_key, time.ToString());
            }
            else
            {
                //从小到大遍历{0}{1} 返回时间最早的
                ulong min_time = 0;
                string del_key = string.Empty;

                for (int i = 0; i < keys.Count; i++)
                {
                    key_name = String.Format("funKey_{0}{1}", keys[i], DataMgr.Instance.UserData.UserID);
                    if (PlayerPrefs.HasKey(key_name))
                    {
                        ulong num = ulong.Parse(PlayerPrefs.GetString(key_name));
                        // min_time 0 means no key has been read yet. The strict less-than keeps
                        // the first key found on a tie.
                        if (min_time == 0 || num < min_time)
                        {
                            min_time = num;
                            del_key = key_name;
                        }
                    }
                }

                // Deletes the oldest key first, then stores the new one.
                PlayerPrefs.DeleteKey(del_key);
                PlayerPrefs.SetString(time_key, time.ToString());
            }
        }
    }

    //经常使用功能按钮
    private void SetComPanel()
    {
        // Rebuilds the recent-use panel from stored timestamps. Table keys are parsed as ints for
        // sorting and converted back to strings for the row lookup.
        Dictionary<string, Dictionary<string, string>> tableData = ConfigMgr.Instance.getTable("city_interior");
        //根据PlayerPrefs保存的Key挑选功能按钮
        List<string> keys = new List<string>(tableData.Keys);
        string key_name = string.Empty;
        Dictionary<int, ulong> btnDic = new Dictionary<int, ulong>();
        for (int i = 0; i < keys.Count; i++)
        {
            key_name = String.Format("funKey_{0}{1}", keys[i], DataMgr.Instance.UserData.UserID);
            if (PlayerPrefs.HasKey(key_name))
            {
                Log.W(string.Format("Key:{0}    Value:{1}", key_name, PlayerPrefs.GetString(key_name)));
                // Logs each stored key and timestamp before adding it to the sort input.
                btnDic.Add(int.Parse(keys[i]), ulong.Parse(PlayerPrefs.GetString(key_name)));
            }
        }

        //经过排序后的Key列表
        List<int> sortKeys = DictonarySort(btnDic);
        Dictionary<string, string> funline = null;
        for (int i = 0; i < sortKeys.Count; i++)
        {
            funline = tableData[sortKeys[i].ToString()];
            //创建功能按钮
            GameObject btn = UnityEngine.Object.Instantiate(FunBtnItem) as GameObject;
            btn.name = sortKeys[i].ToString();
            Transform spr = btn.transform.Find("sprNum");
            // Recent buttons also register their badges, so a feature shown here gets the same
            // count as its main-panel button.
            sprDictionary.Add(spr);
            spr.gameObject.SetActive(false);

            //根据不同的功能初始化btn显示
            SetFunBtnInfo(btn, I18N.T(funline["key_name"]), funline["icon"], funline["Interface"], sortKeys[i].ToString());
            //mTable加入btn并居中
            UIUsefulTool.SetGridChild(btn, ComBtnGrid.transform, true);
        }

        // Lays out the grid and resets the scroll view after all recent buttons exist.
        ComBtnGrid.Reposition();
        ComBtnView.ResetPosition();
    }

    //获取最大值并清除再次放入返回
    private List<int> DictonarySort(Dictionary<int, ulong> btnDic)
    {
        // A selection sort by timestamp, largest first, that empties the dictionary it is given.
        // Example: {3:100, 7:300, 5:200} gives [7, 5, 3]. On a tie, the first key in Keys order
        // wins because the comparison is strict.
        List<int> sortList = new List<int>();
        ulong max_key = 0;
        int ret_key = 0;
        List<int> keys = new List<int>(btnDic.Keys);
        while (keys.Count > 0)
        {
            for (int i = 0; i < keys.Count; i++)
            {
                if (max_key == 0 || btnDic[keys[i]] > max_key)
                {
                    max_key = btnDic[keys[i]];
                    ret_key = keys[i];
                }
            }

            // The maximum is reset to "unset" before each pass, so every pass finds the largest
            // remaining timestamp.
            max_key = 0;
            sortList.Add(ret_key);
            btnDic.Remove(ret_key);
            keys = new List<int>(btnDic.Keys);
        }
        return sortList;
    }

    //检查功能入口开启条件
    private bool CheckCondition(Dictionary<string, string> funline)
    {
        //建筑
        if (funline["build"] != string.Empty)
        {
            // A non-empty build column needs at least one building of that type in the current
            // castle.
            int build_type = int.Parse(funline["build"]);
            int count  = DataMgr.Instance.GetCityBuildCountByType(DataMgr.CCastleGuid, (BuildingType)build_type);
            if (count == 0)
            {
                return false;
            }
            // When build_id is set, at least one building of that type must have a BuildID of at
            // least that value.
            if (!string.IsNullOrEmpty(funline["build_id"]))
            {
                int buildId = int.Parse(funline["build_id"]);
                List<CityBuildInfo> builds = DataMgr.Instance.GetCityBuildListByType(DataMgr.CCastleGuid, (BuildingType)build_type);
                if (builds.Find(x => x.BuildID >= buildId) == null)
                {
                    return false;
                }
            }
        }

        //个人等级
        if (!(string.IsNullOrEmpty(funline["player_level"])))
        {
            // The player's level must be at least the row's player_level. Empty level columns skip
            // their check.
            int level = int.Parse(funline["player_level"]);
            if (level > DataMgr.Instance.UserData.Level)
            {
                return false;
            }
        }
        //行会等级（0表示无行会，没有行会时为0，只有是有行会的时候，这个字段才有值）
        if (!string.IsNullOrEmpty(funline["union_level"]))
        {
            // A row with a union level is hidden whenever the player is not in a league, whatever
            // its required level.
            if (DataMgr.Instance.LeagueData.SelfLeagueID <= 0)
            {
                return false;
            }
            int level = int.Parse(funline["union_level"]);
            if (level > DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueLevel)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Closes this UI, then raises event 248 with BtnMore. This is the same event ChangeCity raises
    /// before switching.
    /// </summary>
    private void CloseMoreMenu()
    {
        Close();
        EventMgr.Instance.DispatchEvent<int>(new CoreEvent<int>(248, (int)EButton.BtnMore));
    }
    #endregion UI逻辑方法
}
