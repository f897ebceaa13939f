/*
 * Builds the alliance screen with three toggled tabs: create, join and invite. Open loads the
 * AllianceNewUI asset, and when the base class fills content, InitPage labels the tabs and
 * Init_Creat_panel wires the create form. The form's name and tag inputs are checked locally
 * first, then by a server request, and events 107 and 108 set the tick sprites that OnCreateLeague
 * later reads. The join tab fills one shared grid, either from the random list on event 105 or
 * from search results on SearchInfo. Flag effects must sit above their UI sprites, so Invoke calls
 * retry until draw calls exist and then set render queues.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using proto.new_message;
using UnityEngine;
public class UIAllianceNew : UIBase {

    #region UIBase方法

    /// <summary>
    /// Lower bound for the alliance name, counted in UTF-8 bytes by Creat_Request; the same value
    /// also sets the tag's required character count in the tag tip and regex.
    /// </summary>
    private const int m_name_Dlenght = 3;
    /// <summary>
    /// Upper name bound: 24 bytes fits 24 ASCII letters or 8 CJK characters, since each such
    /// character takes three bytes in UTF-8.
    /// </summary>
    private const int m_name_Ulenght = 24;
    private readonly string UIAssetName = "AllianceNewUI";
    /// <summary>
    /// Flag components of the currently listed join rows; cleared before each list rebuild and
    /// given a render queue by Set_Fx_Render.
    /// </summary>
    private List<LeagueFlag_Item> m_flag_List = new List<LeagueFlag_Item>();
    /// <summary>
    /// Selected flag, kept in 1..3 by the arrow buttons and read as m_flag_info[m_league_icon_id -
    /// 1]; starting at 2 matches the m_flag_info[1] shown by Init_Creat_panel, and the value is
    /// sent as the icon id on creation.
    /// </summary>
    private int m_league_icon_id = 2;
    /// <summary>
    /// Three default flags; slot i holds default flag i + 1.
    /// </summary>
    private LeagueFlagInfo[] m_flag_info = new LeagueFlagInfo[3];
    /// <summary>
    /// Stays true until Set_Flag_FAX_RendQ succeeds once, so reopening the create tab does not
    /// start the polling again.
    /// </summary>
    private bool isInit = true;


    public override void Open(UIData uidata, object data = null) {
        base.Open(uidata, data);
        // The asset loads asynchronously; onLoadRes runs when it arrives.
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void onLoadRes(List<GameObject> gos) {
        base.onLoadRes(gos);
        // Event 352 is sent with true here and again in Dispose.
        EventMgr.Instance.DispatchEvent(new CoreEvent<bool>(352, true));
    }

    protected override void addEventListener() {
        EventMgr.Instance.AddEventListener<bool>(105, OnRefreshJoinLeaguePanel);
        EventMgr.Instance.AddEventListener<bool>(107, UpdataCheckName);
        EventMgr.Instance.AddEventListener<bool>(108, UpdateCheckTag);
        // Search results arrive through a plain C# event, so removeEventListener must unsubscribe
        // it or the page would still be called after closing.
        EventSysteam.SearchInfo += SelectLanguage;

    }

    protected override void fillContent() {
        InitPage();
    }

    protected override void handleLanguage() {
    }

    protected override void removeEventListener() {
        EventMgr.Instance.RemoveEventListener<bool>(105, OnRefreshJoinLeaguePanel);
        EventMgr.Instance.RemoveEventListener<bool>(107, UpdataCheckName);
        EventMgr.Instance.RemoveEventListener<bool>(108, UpdateCheckTag);
        EventSysteam.SearchInfo -= SelectLanguage;
    }

    protected override void afterFillContent() {
        // The entry source decides whether the join popup opens: from the main menu it is only
        // reset to Alliance; otherwise, with no alliance (SelfLeagueID 0), it is also reset, and
        // the popup opens unless the entry was the chat system.
        if (DataMgr.Instance.AllianceEntry == JoinAlliancePopEntry.MainMenu) {
            DataMgr.Instance.AllianceEntry = JoinAlliancePopEntry.Alliance;
        } else {
            if (DataMgr.Instance.LeagueData.SelfLeagueID == 0) {
                //第一次进入并没有联盟
                if (DataMgr.Instance.AllianceEntry == JoinAlliancePopEntry.ChatSystem) {
                    DataMgr.Instance.AllianceEntry = JoinAlliancePopEntry.Alliance;
                } else {
                    DataMgr.Instance.AllianceEntry = JoinAlliancePopEntry.Alliance;
                    UIMgr.Instance.Open(EUIPage.UI_Join_Alliance_Pop, null);
                }
            }
        }
    }

    public override void Dispose() {
        // Clears the cached controls and flag defaults, sends event 352, then lets the base
        // dispose the page.
        Ipt_Name = null;
        Ipt_Tag = null;
        Tick_Name = null;
        Tick_Tag = null;
        m_flag_info = null;
        EventMgr.Instance.DispatchEvent(new CoreEvent<bool>(352, true));
        base.Dispose();
    }

    #endregion

    #region 界面控件

    #region 基础

    private void InitPage() {
        //标题
        getChild("Top/BuildFin/lbl_Title").GetComponent<UILabel>().text = I18N.T("player_info_4");
        //菜单按钮
        getElement<UILabel>("Create/Label").text = I18N.T("alliance_1");
        getElement<UILabel>("Create/Btn_Create/Label").text = I18N.T("alliance_1");
        getElement<UILabel>("Jion/Label").text = I18N.T("alliance_2");
        getElement<UILabel>("Jion/Btn_Join/Label").text = I18N.T("alliance_2");
        getElement<UILabel>("Invite/Label").text = I18N.T("alliance_3");
        getElement<UILabel>("Invite/Btn_Invite/Label").text = I18N.T("alliance_3");

        //按钮事件

        if (DataMgr.Instance.UserData.Level < (int)LEAGUE_CONDITION.CREATE/*6*/) {
            // Below the creation level the Create toggle gets no handler; the blocking button
            // Btn_Block1 answers clicks with a dialog instead.
            setButtonClickEvent_Enable(getChild("Btn_Block1").GetComponent<UIButton>(), this, "Onclick_Blcok");
        } else {
            setToggleValueChangeEvent(getElement<UIToggle>("Create"), this, "CreatTogChangeEvent", getChild("Create").gameObject);
        }

        // Turning Join on requests a random alliance list for the player's id; turning it off
        // empties the grid.
        setToggleValueChangeEvent(getElement<UIToggle>("Jion"), this, "JoinTogChangeEvent", getChild("Jion").gameObject);
        setToggleValueChangeEvent(getElement<UIToggle>("Invite"), this, "InviteTogChangeEvent", getChild("Invite").gameObject);

        setButtonClickEvent(getElement<UIButton>("Top/BuildFin/Btn_Return"), this, "OnReturn");
        setButtonClickEvent(getElement<UIButton>("Panels/JoinPanel/Ipt_Search/Btn_Search"), this, "OnSearchLeague");
        getElement<UILabel>("Panels/JoinPanel/Ipt_Search/Btn_Search/Label").text = I18N.T("alliance_2_1");
        getElement<UILabel>("Panels/JoinPanel/Ipt_Search/Label").text = I18N.T("union_info_1");


        // Init_Creat_panel sets Create_Grid and m_flag_icon, which Set_Flag_FAX_RendQ and
        // OnCreateLeague rely on.
        Init_Creat_panel();
        ShowGold(0);

    }

    public override void ClickReturnBack() {
        OnReturn(null);
    }

    private void ShowGold(int gold) {
    }

    private void OnReturn(GameObject go) {
        // Sends event 248 with value 2, then closes the page through DataMgr.
        EventMgr.Instance.DispatchEvent(new CoreEvent<int>(248, 2));
        DataMgr.Instance.CloseSpacePage();
    }

    #endregion

    #region 切换

    private void JoinTogChangeEvent(GameObject go) {
        if (go.GetComponent<UIToggle>().value) {
            // UpdataLeagueNewbieJoin draws DataMgr's OtherLeague list when event 105 fires.
            NetMgr.Instance.UINetAlliaceMsg.Send_RandLeagueList_Request(DataMgr.Instance.UserData.UserID);
        } else {
            ClearJoinPanel();
        }
    }
    private void CreatTogChangeEvent(GameObject go) {
        UIToggle tg = go.GetComponent<UIToggle>();
        if (tg.value) {
            // Below the creation level only the dialog appears; otherwise, the first time the tab
            // turns on, the flag render queue is set after 0.3 s.
            if (DataMgr.Instance.UserData.Level < (int)LEAGUE_CONDITION.CREATE/*6*/) {
                UIMgr.Instance.PopupDialog(null, I18N.T("alliance_administration_11_1"),
                    I18N.T("magic_btn_4"), I18N.T("union_1"));
            } else {
                if (isInit) {
                    Invoke("Set_Flag_FAX_RendQ", 0.3f);
                }
            }
        }
    }
    /// <summary>
    /// 父物体有动态文字或其他特效时是需要手动设置其下的控件渲染队列
    /// 等父物体没有其他控件时 此解决办法移除
    /// </summary>
    private void Set_Flag_FAX_RendQ() {
        // Retries every 0.3 s while the logo sprite or its draw call is missing; once present, the
        // flag effect goes one render queue above it and isInit is cleared so this completes only
        // once.
        var flag = getElement<UISprite>(Create_Grid, "SelectFlag/Flag/FlagItem/logo");
        if (flag != null && flag.drawCall != null) {
            m_flag_icon.Set_Fax_RendQ(flag.drawCall.renderQueue + 1);
            isInit = false;
        } else {
            Invoke("Set_Flag_FAX_RendQ", 0.3f);
        }
    }

    private void Onclick_Blcok(GameObject go) {
        UIMgr.Instance.PopupDialog(null, I18N.T("alliance_administration_11_1"),
                    I18N.T("magic_btn_4"), I18N.T("union_1"));
    }

    private void InviteTogChangeEvent(GameObject go) {
    }

    #endregion

    private void ClearJoinPanel() {
        var ListPanel = getElement<UIGrid>("Panels/JoinPanel/ScrollView/Grid");
        ListPanel.transform.RemoveAllChild();
    }

    #region 创建联盟界面

    private Transform Create_Grid;
    private UIInput Ipt_Name;
    private UIInput Ipt_Tag;
    private UISprite Tick_Name;
    private UISprite Tick_Tag;
    private UIScrollBar m_Scroll_Bar;
    private GameObject m_Tips;
    private UISprite m_refer_Spr;//渲染队列参考

    private LeagueFlag_Item m_flag_icon;//旗标图标
    private UIButton m_Btn_Left;//旗标切换按钮
    private UIButton m_Btn_Right;

    private void Init_Creat_panel() {
        // The create form lives in a scrolling grid; the scroll bar's value drives the Tips hint
        // through OnBarChange.
        Create_Grid = getChild("Panels/CreatePanel/DragScrollView/Grid");
        m_Tips = getChild("Panels/CreatePanel/Tips").gameObject;
        m_Scroll_Bar = getChild("Panels/CreatePanel/Bar").GetComponent<UIScrollBar>();
        var scro_eventDelegate = new EventDelegate(this, "OnBarChange");
        // The delegate's single parameter is bound to the scroll bar so OnBarChange receives it.
        scro_eventDelegate.parameters[0] = new EventDelegate.Parameter(m_Scroll_Bar);
        m_Scroll_Bar.onChange.Add(scro_eventDelegate);

        #region 联盟名
        Ipt_Name = getElement<UIInput>(Create_Grid, "Ipt_Name");
        Tick_Name = getElement<UISprite>(Ipt_Name.transform, "spr_Comfirm");
        getElement<UILabel>(Ipt_Name.transform, "Label").text = string.Empty;
        getElement<UILabel>(Ipt_Name.transform, "lbl_Title").text = I18N.T("alliance_1_1");
        // The tip shows the same 3 and 24 bounds that Creat_Request enforces.
        getElement<UILabel>(Ipt_Name.transform, "lbl_Tip").text = string.Format(I18N.T("alliance_1_2"), m_name_Dlenght, m_name_Ulenght);
        //输入框监听
        var Name_DELEGATE = new EventDelegate(this, "CheckRepeat_Name");
        // Every edit of the name runs CheckRepeat_Name.
        Ipt_Name.onChange.Add(Name_DELEGATE);
        #endregion

        #region 联盟标志
        Ipt_Tag = getElement<UIInput>(Create_Grid, "Ipt_Flag");
        Tick_Tag = getElement<UISprite>(Ipt_Tag.transform, "spr_Comfirm");
        getElement<UILabel>(Ipt_Tag.transform, "Label").text = string.Empty;
        getElement<UILabel>(Ipt_Tag.transform, "lbl_Title").text = I18N.T("alliance_1_3");
        // The tag tip shows only the lower bound, 3.
        getElement<UILabel>(Ipt_Tag.transform, "lbl_Tip").text = string.Format(I18N.T("alliance_1_4"), m_name_Dlenght);
        //输入框监听
        var Tag_DELEGATE = new EventDelegate(this, "CheckRepeat_Tag");
        Ipt_Tag.onChange.Add(Tag_DELEGATE);
        #endregion

        #region 旗标&语言
        getElement<UILabel>(Create_Grid, "SelectFlag/lbl_Title").text = I18N.T("alliance_1_5");


        var Transform_Select_Language = Create_Grid.FindChild("SelectLang");
        getElement<UILabel>(Transform_Select_Language, "lbl_Title").text = I18N.T("alliance_1_6");
        getElement<UILabel>(Transform_Select_Language, "btn_Lang/Label").text = I18N.T("alliance_1_7");
        getElement<UILabel>(Transform_Select_Language, "lbl_Tip").text = I18N.T("alliance_1_8");
        setButtonClickEvent(getElement<UIButton>(Transform_Select_Language, "btn_Lang"), this, "OnSelectLanguage");
        #endregion

        #region 创建按钮
        var btn_OK = getElement<UIButton>(Create_Grid, "btn_OK");
        getElement<UILabel>(btn_OK.transform, "Label").text = I18N.T("alliance_4");
        setButtonClickEvent(btn_OK, this, "OnCreateLeague");
        #endregion

        #region  旗标选择
        // The flag preview is a LeagueFlag_Item added at runtime; it starts on the middle default
        // flag, initialised with 4500 and sort order 2.
        m_flag_icon = Create_Grid.FindChild("SelectFlag/Flag/FlagItem").gameObject.AddComponent<LeagueFlag_Item>();
        for (int i = 0; i < m_flag_info.Length; i++) {
            m_flag_info[i] = FGetTableValue.Get_Union_Flag_Default(i + 1);
        }
        m_flag_icon.InitFields((m_flag_info[1]), 4500);
        m_flag_icon.Set_Fax_SortOrder(2);
        // The arrow buttons step through the three default flags.
        m_Btn_Left = getElement<UIButton>(Create_Grid, "SelectFlag/btn_Left");
        m_Btn_Right = getElement<UIButton>(Create_Grid, "SelectFlag/btn_Right");
        setButtonClickEvent(m_Btn_Left, this, "Btn_Flag_Left");
        setButtonClickEvent(m_Btn_Right, this, "Btn_Flag_Right");
        #endregion
    }
    /// <summary>
    /// 显示联盟搜索结果列表
    /// </summary>
    private void SelectLanguage() {
        //获取Server返回的数据
        List<SearchLeagueInfo> LeagueData = CommonMgr.Instance.SearchLeagueInfoGroup;
        // An empty or missing search result clears the list.
        if (LeagueData == null || LeagueData.Count <= 0) {
            ClearJoinPanel();
            return;
        }
        var ListPanel = getElement<UIGrid>("Panels/JoinPanel/ScrollView/Grid");
        UIScrollView ListPanelView = getElement<UIScrollView>("Panels/JoinPanel/ScrollView");
        // Old rows are removed before new ones are added, and the flag list and reference sprite
        // are reset so they describe only the new rows.
        ListPanel.transform.RemoveAllChildImmediate();
        GameObject go = getChild("JoinItem").gameObject;
        // At most ten results are shown: 15 results give getCount 10, while 4 give 4.
        int getCount = LeagueData.Count <= 10 ? LeagueData.Count : 10;

        m_flag_List.Clear();
        m_refer_Spr = null;
        for (int i = 0; i < getCount; i++) {
            // Each row clones the JoinItem template and is named with the league id, which
            // OnClickLeagueInfo later passes on.
            GameObject JoinItem = Instantiate(go) as GameObject;


            // Search results are copied into a UserLeague so both lists share Init_LeagueJoinItem;
            // league_power is cast to long.
            UserLeague league = new UserLeague();
            var leagueId = LeagueData[i].league_id;
            JoinItem.name = leagueId.ToString();
            league.LeagueTag = LeagueData[i].league_tag;
            league.LeagueName = LeagueData[i].league_name;
            league.LeaderName = LeagueData[i].leader_name;
            league.LeagueMebCount = LeagueData[i].member_num;
            league.LeagueLanguage = LeagueData[i].language;
            league.LeaguePower = (long)LeagueData[i].league_power;
            league.LeagueFlag = new LeagueFlagInfo(LeagueData[i].league_flag);
            league.MaxMemeber = LeagueData[i].max_num;

            Init_LeagueJoinItem(JoinItem.transform, league);
            setButtonClickEvent(JoinItem.GetComponent<UIButton>(), this, "OnClickLeagueInfo", JoinItem.gameObject);
            UIUsefulTool.SetGridChild(JoinItem, ListPanel.transform);
        }
        // After one second Set_Fx_Render raises the row flags above the reference sprite.
        Invoke("Set_Fx_Render", 1f);
        //重新计算作用域
        ListPanel.Reposition();
        // Reposition lays out the new rows and ResetPosition scrolls back to the start.
        ListPanelView.ResetPosition();
    }
    private void OnCreateLeague() {
        // The level gate is checked again here because the OK button is wired regardless of level.
        if (DataMgr.Instance.UserData.Level < (int)LEAGUE_CONDITION.CREATE/*6*/) {
            UIMgr.Instance.PopupDialog(null, I18N.T("alliance_administration_11_1"),
                I18N.T("magic_btn_4"), I18N.T("union_1"));

            return;
        }
        // Name and tag are read from the input labels' text, and the language is always sent as 1.
        var LeagueName = getElement<UILabel>(Create_Grid, "Ipt_Name/Label").text;
        var LeagueFlag = getElement<UILabel>(Create_Grid, "Ipt_Flag/Label").text;
        Creat_Request(LeagueName, LeagueFlag, m_league_icon_id, 1);
    }

    /// <summary>
    /// 向服务器发建立联盟请求.
    /// </summary>
    /// <param name="league_name">联盟名.</param>
    /// <param name="league_flag">联盟旗标.</param>
    /// <param name="league_icon_id">联盟图片id.</param>
    /// <param name="Language">联盟语言.</param>
    private void Creat_Request(string league_name, string league_flag, int league_icon_id, int Language) {
        if (DataMgr.Instance.UserData == null) {
            Log.E("{0}", DataMgr.Instance.UserData == null);
            UIMgr.Instance.PopupDialog(null, I18N.T("alliance_administration_11_1"), I18N.T("magic_btn_4"), I18N.T("prompt_info_67"));
            return;
        }

        // Checks run in order: user data, empty fields, both ticks, name byte length, then tag
        // pattern. The first failure stops the request, and only the tick checks return without a
        // dialog.
        if (string.IsNullOrEmpty(league_name) || string.IsNullOrEmpty(league_flag)) {
            UIMgr.Instance.PopupDialog(null, I18N.T("alliance_administration_11_1"), I18N.T("magic_btn_4"), I18N.T("union_info_2"));
            return;//旗标或联盟名为空
        }

        // The tick gets the YesIcon sprite only in UpdataCheckName, when the check event reports
        // false; hidden or NoIcon blocks creation.
        if (!Tick_Name.gameObject.activeSelf || Tick_Name.spriteName == ConfigMgr.Instance.getValue("NoIcon", "name", "appkeyicon")) {
            return;
        }

        if (!Tick_Tag.gameObject.activeSelf || Tick_Tag.spriteName == ConfigMgr.Instance.getValue("NoIcon", "name", "appkeyicon")) {
            return;
        }

        // Length is in UTF-8 bytes: "abc" is 3 bytes and passes, "ab" fails, and a single CJK
        // character is also 3 bytes, so it passes.
        if (System.Text.Encoding.UTF8.GetByteCount(league_name) < m_name_Dlenght || System.Text.Encoding.UTF8.GetByteCount(league_name) > m_name_Ulenght) {
            UIMgr.Instance.PopupDialog(null, I18N.T("world_info_9"),
                I18N.T("magic_btn_4"), string.Format(I18N.T("alliance_1_2"), m_name_Dlenght, m_name_Ulenght));
            return;//字符过长
        }
        // The unanchored pattern needs three consecutive characters outside U+4E00 to U+9FA5
        // anywhere in the tag: "ABC" matches, while "AB" or three CJK characters do not.
        if (!Regex.IsMatch(league_flag, "[^\\u4e00-\\u9fa5]{" + m_name_Dlenght + "}")) {
            UIMgr.Instance.PopupDialog(null, I18N.T("world_info_9"),
                I18N.T("magic_btn_4"), string.Format(I18N.T("alliance_1_4"), m_name_Dlenght));
            return;//字符不满足
        }

        NetMgr.Instance.UINetAlliaceMsg.Send_RequestCreateLeague(league_name, league_flag, league_icon_id, Language);

    }

    /// <summary>
    /// 旗标左移按钮
    /// </summary>
    /// <param name="go"></param>
    private void Btn_Flag_Left(GameObject go) {
        // Left only decrements from 2 or above and Right only increments from 2 or below, keeping
        // the id in 1..3. The arrow hides at its end and the opposite arrow is shown again.
        // Example: from 2, Left gives 1, hides itself and shows m_flag_info[0].
        if (m_league_icon_id >= 2) {
            m_league_icon_id--;
        }
        if (m_league_icon_id == 1) {
            m_Btn_Left.gameObject.SetActive(false);
        }
        m_Btn_Right.gameObject.SetActive(true);
        m_flag_icon.Update_Flag_All(m_flag_info[m_league_icon_id - 1]);
    }
    /// <summary>
    /// 右移按钮
    /// </summary>
    /// <param name="go"></param>
    private void Btn_Flag_Right(GameObject go) {
        // Example: from 2, Right gives 3, hides the right arrow and shows m_flag_info[2]; pressing
        // again leaves 3.
        if (m_league_icon_id <= 2) {
            m_league_icon_id++;
        }
        if (m_league_icon_id == 3) {
            m_Btn_Right.gameObject.SetActive(false);
        }
        m_Btn_Left.gameObject.SetActive(true);
        m_flag_icon.Update_Flag_All(m_flag_info[m_league_icon_id - 1]);
    }
    #endregion

    #region 检测是否重名
    /// <summary>
    /// 检测联盟名是否重复
    /// </summary>
    private void CheckRepeat_Name() {
        // Keeps the caret at the end of the text after each change.
        Ipt_Name.cursorPosition = Ipt_Name.value.Length;
        //检查字数是否符合要求
        if (!UnityEngineExtends.Check_StrName(m_name_Dlenght, m_name_Ulenght, Ipt_Name.value)) {
            Tick_Name.spriteName = ConfigMgr.Instance.getValue("NoIcon", "name", "appkeyicon");
            Tick_Name.gameObject.SetActive(true);
            return;
        }

        // Any '*' in the filtered text rejects the name, including one the player typed.
        if (UIUsefulTool.FilterSensitiveWord(Ipt_Name.value).Contains("*")) {
            Tick_Name.spriteName = ConfigMgr.Instance.getValue("NoIcon", "name", "appkeyicon");
            Tick_Name.gameObject.SetActive(true);
            return;
        }
        NetMgr.Instance.UINetCastleMsg.Send_Check_RepeatName_Request(1, Ipt_Name.value);

    }
    /// <summary>
    /// 检测联盟标志是否重复
    /// </summary>
    private void CheckRepeat_Tag() {
        Ipt_Tag.cursorPosition = Ipt_Tag.value.Length;
        // The tag uses bounds 3 and 3 and request type 2; its result comes back through
        // UpdateCheckTag on event 108.
        if (!UnityEngineExtends.Check_Str(3, 3, Ipt_Tag.value)) {

            Tick_Tag.spriteName = ConfigMgr.Instance.getValue("NoIcon", "name", "appkeyicon");
            Tick_Tag.gameObject.SetActive(true);
            return;
        }

        if (UIUsefulTool.FilterSensitiveWord(Ipt_Tag.value).Contains("*")) {
            Tick_Tag.spriteName = ConfigMgr.Instance.getValue("NoIcon", "name", "appkeyicon");
            Tick_Tag.gameObject.SetActive(true);
            return;
        }
        NetMgr.Instance.UINetCastleMsg.Send_Check_RepeatName_Request(2, Ipt_Tag.value);
    }


    /// <summary>
    /// 更新判断
    /// </summary>
    /// <param name="e">参数为FALSE 可用/TRUE 已有相同的联盟名</param>
    private void UpdataCheckName(CoreEvent<bool> e) {
        // The tick is shown for either answer: false means the name is free and shows YesIcon, and
        // true shows NoIcon.
        Tick_Name.gameObject.SetActive(true);
        if (!e.Data) {
            Tick_Name.spriteName = ConfigMgr.Instance.getValue("YesIcon", "name", "appkeyicon");
        } else {
            Tick_Name.spriteName = ConfigMgr.Instance.getValue("NoIcon", "name", "appkeyicon");
        }

    }

    private void UpdateCheckTag(CoreEvent<bool> e) {
        // Same mapping as UpdataCheckName, applied to the tag tick.
        Tick_Tag.gameObject.SetActive(true);
        if (!e.Data) {
            Tick_Tag.spriteName = ConfigMgr.Instance.getValue("YesIcon", "name", "appkeyicon");
        } else {
            Tick_Tag.spriteName = ConfigMgr.Instance.getValue("NoIcon", "name", "appkeyicon");
        }
    }
    #endregion

    #region 加入联盟界面

    #region 分页
    private void UpdataLeagueNewbieJoin() {
        List<SimLeagueInfo> OtherLeague = DataMgr.Instance.LeagueData.OtherLeague;
        if (OtherLeague == null || OtherLeague.Count <= 0)
            return;

        // Rows are appended without clearing here; the grid is emptied when the Join tab is
        // switched off.
        var ListPanel = getElement<UIGrid>("Panels/JoinPanel/ScrollView/Grid");


        GameObject go = getChild("JoinItem").gameObject;

        m_flag_List.Clear();
        m_refer_Spr = null;
        // Every entry is shown, with no cap of ten as in the search list.
        for (int i = 0; i < OtherLeague.Count; i++) {
            GameObject JoinItem = Instantiate(go) as GameObject;
            JoinItem.name = (OtherLeague[i].LeagueID).ToString();
            Init_LeagueJoinItem(JoinItem.transform, OtherLeague[i]);
            setButtonClickEvent(JoinItem.GetComponent<UIButton>(), this, "OnClickLeagueInfo", JoinItem.gameObject);
            UIUsefulTool.SetGridChild(JoinItem, ListPanel.transform);
        }
        Invoke("Set_Fx_Render", 1f);
        //重新计算作用域
        ListPanel.Reposition();
    }

    private void Init_LeagueJoinItem(Transform tr, UserLeague league) {
        #region lbl_Name
        // Names are shortened by getStr with 12 and "..." and shown after the bracketed tag, e.g.
        // tag ABC gives "[ABC]" followed by the name.
        var Name = UnityEngineExtends.getStr(league.LeagueName, 12, "...");
        getElement<UILabel>(tr, "lbl_Name").text = string.Format("[{0}]{1}", league.LeagueTag, Name);
        #endregion

        #region lbl_LeaderName
        getElement<UILabel>(tr, "lbl_LeaderName").text = string.Format(I18N.T("alliance_11"), league.LeaderName);
        #endregion

        #region lbl_Count
        getElement<UILabel>(tr, "lbl_Count").text = string.Format("{0} / {1}", league.LeagueMebCount, league.MaxMemeber);

        #endregion

        #region lbl_Lang
        // The language id is used as a string key into the language table; key_name gives the
        // label text and icon gives the spr_Power sprite.
        getElement<UILabel>(tr, "lbl_Lang").text = I18N.T(ConfigMgr.Instance.getTable("language")[league.LeagueLanguage.ToString()]["key_name"]);
        #endregion

        #region Power
        getElement<UILabel>(tr, "lbl_Power").text = league.LeaguePower.ToPermil();
        #endregion
        // The first row's spr_Power becomes the render-queue reference for every row's flag in
        // Set_Fx_Render.
        if (m_refer_Spr == null) {
            m_refer_Spr = getElement<UISprite>(tr, "spr_Power");
        }
        getElement<UISprite>(tr, "spr_Power").spriteName = ConfigMgr.Instance.getTable("language")[league.LeagueLanguage.ToString()]["icon"];

        // Each row gets a new LeagueFlag_Item initialised with 2000 and is collected for
        // Set_Fx_Render.
        getChild(tr, "LeagueFlag/FlagItem").gameObject.AddComponent<LeagueFlag_Item>().InitFields(league.LeagueFlag, 2000);
        m_flag_List.Add(getChild(tr, "LeagueFlag/FlagItem").gameObject.GetComponent<LeagueFlag_Item>());
    }
    private void OnRefreshJoinLeaguePanel(CoreEvent<bool> e) {
        UpdataLeagueNewbieJoin();
    }

    /// <summary>
    /// 查找联盟按钮点击
    /// </summary>
    /// <param name="go"></param>
    private void OnSearchLeague(GameObject go) {
        // The key is read from the label; fewer than 3 characters shows a notice instead of
        // searching with type 2.
        var key = getElement<UILabel>("Panels/JoinPanel/Ipt_Search/Label").text;
        if (key.Length < 3) {
            UIMgr.Instance.AddMainUINotify(I18N.T("lookup_2"));
            return;
        }
        CommonMgr.Instance.c2s_search_player_or_league_requestEx(2, key);
    }
    /// <summary>
    /// 选择联盟语言: opens the alliance language page.
    /// </summary>
    private void OnSelectLanguage() {
        UIMgr.Instance.Open(EUIPage.UI_Alliance_Language);
    }
    /// <summary>
    /// 获取联盟id打开联盟信息
    /// </summary>
    /// <param name="go"></param>
    private void OnClickLeagueInfo(GameObject go) {
        // go.name holds the league id set when the row was built.
        if (go.name != string.Empty) {
            UIMgr.Instance.Open(EUIPage.UI_AllianceMain, go.name);
        }
    }
    #endregion

    void OnBarChange(UIScrollBar _bar) {
        // The Tips hint stays visible until the scroll bar passes 0.97, near the end of the form.
        if (_bar.value > 0.97f) {
            m_Tips.SetActive(false);
        } else {
            m_Tips.SetActive(true);
        }
    }

    /// <summary>
    /// 设置背景块渲染队列
    /// </summary>
    private void Set_Fx_Render() {
        // Retries every 0.2 s until the reference sprite exists and has a draw call, then puts
        // every listed flag two render queues above it, e.g. queue 3000 gives 3002.
        if (m_refer_Spr != null) {
            if (m_refer_Spr.drawCall == null) {
                Invoke("Set_Fx_Render", 0.2f);
                return;
            }
            int sortID = m_refer_Spr.drawCall.renderQueue + 2;
            for (int i = 0; i < m_flag_List.Count; i++) {
                m_flag_List[i].Set_Fax_RendQ(sortID);
            }
        } else {
            Invoke("Set_Fx_Render", 0.2f);
        }
    }
    #endregion
    #endregion
}
