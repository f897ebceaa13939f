/*
 * Drives the alliance main page for either the player's own league or another league, chosen by
 * comparing the league id passed as page data with LeagueData.SelfLeagueID. Open loads the asset,
 * and fillContent then hides the separate new-alliance page, binds the common controls, the member
 * panel and whichever info panel fits the league, and requests league info. The panels are filled
 * later by event handlers registered in addEventListener and removed in removeEventListener. The
 * member rows, the member operation popup, the member list popup and the castle picker share
 * curSelMemberInfo, TempUserCasetle and curSelCityInfo, which each click handler sets before the
 * next step reads them. Dispose shows the new-alliance page again and drops the cached references.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Most widget references below are found by path in InitPage, Init_Member_Panel or the
/// Init_UsualPanel methods, so a handler that touches one must run after fillContent.
/// </summary>
public class UIAllianceMain : UIBase {
	private readonly string UIAssetName = "AllianceMainUI";
	/// <summary>
	/// Limit for the make-friend message. InputChangeEvent counts it in bytes of Encoding.Default,
	/// not in characters, so multibyte text reaches it sooner.
	/// </summary>
	const int WordNumLimit = 50;
	/// <summary>
	/// Only one of the two info panels is found per opening, depending on whether the shown league
	/// is the player's own; the other field stays null.
	/// </summary>
	GameObject MainInfoPanel;
	GameObject OtherInfoPanel;
	GameObject TalkItem_Mine;
	GameObject TalkItem_Other;
	/// <summary>
	/// League being shown, parsed from the page data in fillContent. Comparing it with SelfLeagueID
	/// chooses between own-league and other-league behaviour throughout the class.
	/// </summary>
	uint m_Choiced_Leagueid;
	GameObject UIMainmenu;
	GameObject btn_close;

	#region 主界面刷新需要的组件 和 数据	
	GameObject m_Alliance_WC_spr;                  // 同盟战争事件 计数 
	UILabel m_Alliance_WC_Num;                             // 同盟战争事件 计数 Num

	GameObject m_Alliance_Help_spr;                // 同盟帮助事件 计数
	UILabel m_Alliance_Help_Num;                           // 同盟帮助事件 计数Num

	GameObject m_Alliance_Gift_spr;                // 同盟福利事件 计数
	UILabel m_Alliance_Gift_Num;                           // 同盟福利事件 计数Num

	GameObject m_Alliance_Comment_spr;             // 同盟宣言事件 计数

    GameObject m_Alliance_Donate_spr;              // 同盟捐献事件 计数

    GameObject m_Alliance_Shop_spr;                // 同盟商店事件 计数

    public UIAllianceMain()
    { }
    #endregion

    /// <summary>
    /// The page content is built in the onLoadRes callback handed to GetAsset, not here.
    /// </summary>
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }
    #region init page

    protected override void onLoadRes(List<GameObject> gos) {
        base.onLoadRes(gos);
        // Dispose dispatches the same event 352 with true, so the two calls bracket the page's
        // lifetime.
        EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(352, true));
        
    }

    /// <summary>
    /// Single flag object reused by both info panels; Update_League_flag moves it under the flag
    /// node of whichever panel is being filled.
    /// </summary>
    GameObject m_Flag_item;           // 联盟旗帜
    /// <summary>
    /// Set once the LeagueFlag_Item component has been added to m_Flag_item, so later refreshes
    /// update that component instead of adding a second one.
    /// </summary>
    bool Flag_Have_Add_Mgr;

    protected override void addEventListener() {
        // Each registration here has a matching removal in removeEventListener. A new listener
        // must be added to both, or it stays registered after the page is torn down.
        EventMgr.Instance.AddEventListener<bool>(104, OnRefreshMainLeaguePanel);
        EventMgr.Instance.AddEventListener<bool>(336, OnRefreshMainOtherPanel);
        EventMgr.Instance.AddEventListener<bool>(303, OnSetMemberPanel);
		EventMgr.Instance.AddEventListener<bool>(304, Delete_Member_Update);
        EventMgr.Instance.AddEventListener<int>(249, OnSetMemeberPopup);
        EventMgr.Instance.AddEventListener<List<UserCastleInfo>>(250, OnSetTransPopup);


        // 主界面 提示刷新
        EventMgr.Instance.AddEventListener<int>(387, Set_Main_Btn_Num_State);
        EventMgr.Instance.AddEventListener<List<UserCastleInfo>>(388, OnSetAidPopup);

        EventMgr.Instance.AddEventListener<bool>(389, Event_Update_Flag);

        // Plain C# event subscriptions. The -= in removeEventListener detaches them because a
        // method group on the same instance compares equal.
        EventSysteam.AllicLangueSet += AllicLangueSetFunc;
        EventSysteam.OnCloseMemberPop += OnCloseMemberPop;
        EventSysteam.OnUpdateAllianceGiftUI += OnUpdateAllianceGiftUI;
    }


	/// <summary>
	/// pageData是联盟ID:uint
	/// </summary>
	protected override void fillContent() {
		// Hides the separate new-alliance page while this one is open; Dispose shows it again.
		Show_Hide_Page(false);
        // Page data must format to a valid uint; uint.Parse throws on non-numeric or negative
        // text.
        m_Choiced_Leagueid = uint.Parse(m_Data.ToString());
		// InitPage must run first, because it finds m_Flag_item, btn_close and the make-friend
		// popup that later steps and handlers use.
		InitPage();
        Init_Member_Panel();

		// 先进行刷新一下本联盟的 推送事件
        if (m_Choiced_Leagueid == DataMgr.Instance.LeagueData.SelfLeagueID)
        {
            // Only the matching panel is found and shown here. MainInfoPanel stays null while
            // another league is viewed, and OtherInfoPanel stays null while the own league is
            // viewed.
            Init_UsualPanel_info_Main();
        }
        else
        {
            Init_UsualPanel_info_other();
        }
		ShowKey();
		// Until OnRefreshMainLeaguePanel runs, the own-league panel keeps the zero and empty
		// placeholders set in Init_UsualPanel_info_Main.
		NetMgr.Instance.UINetAlliaceMsg.Send_GetLeagueInfo_Request_EX(m_Choiced_Leagueid);
        UIButton ClickBtn = getElement<UIButton>("AllMain/Mid/Btn_Comment");
        setButtonClickEvent(ClickBtn, this, "ClickComment");
        UIToggle tog_panel = getElement<UIToggle>("AllMain/Mid/Btn_Count");
        // Takes the first object the statistics toggle activates and hands it the league id, so
        // that stat view shows the same league as this page. It expects index 0 to carry
        // UIAllianceAttributeStat.
        UIAllianceAttributeStat Satt = tog_panel.GetComponent<UIToggledObjects>().activate[0].GetComponent<UIAllianceAttributeStat>();
        Satt.m_Choiced_Leagueid = m_Choiced_Leagueid;
	}

    /// 点击同盟宣言框的方法
    void ClickComment() {
        // The comment button only posts a notification text; no comment panel is opened from here.
        UIMgr.Instance.AddMainUINotify(I18N.T("message_2"));
        
    }
    #endregion

    #region 派生类的接口实现
    protected override void handleLanguage() { }

	protected override void removeEventListener() {
        EventMgr.Instance.RemoveEventListener<bool>(104, OnRefreshMainLeaguePanel);
        EventMgr.Instance.RemoveEventListener<bool>(336, OnRefreshMainOtherPanel);
        EventMgr.Instance.RemoveEventListener<bool>(303, OnSetMemberPanel);
        EventMgr.Instance.RemoveEventListener<bool>(304, Delete_Member_Update);
        EventMgr.Instance.RemoveEventListener<int>(249, OnSetMemeberPopup);
        EventMgr.Instance.RemoveEventListener<List<UserCastleInfo>>(250, OnSetTransPopup);

        // 主界面 提示刷新
        EventMgr.Instance.RemoveEventListener<int>(387, Set_Main_Btn_Num_State);
        EventMgr.Instance.RemoveEventListener<List<UserCastleInfo>>(388, OnSetAidPopup);
        EventMgr.Instance.RemoveEventListener<bool>(389, Event_Update_Flag);

        EventSysteam.AllicLangueSet -= AllicLangueSetFunc;
        EventSysteam.OnCloseMemberPop -= OnCloseMemberPop;
        EventSysteam.OnUpdateAllianceGiftUI -= OnUpdateAllianceGiftUI;
	}

    protected override void afterFillContent()
    {
        // Guide steps run in order: the first guide starts while step 14 is missing from
        // GuideList, and the second only once 14 is present and 15 is not. With both present,
        // nothing starts. The check also needs the player to be in a league and isAllianceGuide to
        // be set.
        if (DataMgr.Instance.UserData.LeagueID > 0 && GuideMgr.Instance.isAllianceGuide)
        {
            if (!DataMgr.Instance.UserData.GuideList.Contains(14))
            {
                GuideConstants.Start("1501", 91501);
            }
            else if (!DataMgr.Instance.UserData.GuideList.Contains(15))
            {
                GuideConstants.Start("1601", 91601);
            }
        }
        // Cleared in every case, so the guide check runs at most once for each time the flag is
        // set.
        GuideMgr.Instance.isAllianceGuide = false;
    }

    public override void Dispose()
    {
        Show_Hide_Page(true);
		MainInfoPanel = null;
		OtherInfoPanel = null;
		TalkItem_Mine = null;
		TalkItem_Other = null;
		MemTabGrid = null;
		MemberItem = null;
		MemOperPopup = null;
		MemBtn_Close = null;
		MemBtn_Res_Help = null;
		MemBtn_Army_Help = null;
		MemBtn_Send_Email = null;
		MemBtn_Look_Info = null;
		MemBtn_Give_Gift = null;
		MemBtn_Up_Rank = null;
		MemBtn_Down_Rank = null;
		MemBtn_Get_Out = null;
		MemListOpePopup = null;
		MemListPopupGrid = null;
		MemCityPopup = null;
        curSelMemberInfo = null;
        // TempUserCasetle is the list object received by OnSetTransPopup or OnSetAidPopup. Clear
        // empties that same list before the reference is dropped.
        if(TempUserCasetle != null)
            TempUserCasetle.Clear();
        TempUserCasetle = null;
        curSelCityInfo = null;
		languageLable = null;
		languageFlg = null;
        m_Alliance_Help_spr = null;
        m_Alliance_Help_Num = null;
        m_Alliance_Gift_spr = null;
        m_Alliance_Gift_Num = null;
        m_Alliance_Comment_spr = null;
        m_Alliance_Donate_spr = null;
        m_Alliance_Shop_spr = null;

        // Same event as in onLoadRes, sent before base.Dispose runs.
        EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(352, true));
		base.Dispose();
	}

    // 返回
    public override void ClickReturnBack()
    {
        // Routes the back action through the return button's UIEventListener onClick, passing
        // btn_close as the sender, so it behaves like a tap on that button. btn_close is only set
        // once InitPage has run.
        UIEventListener.Get(btn_close).onClick(btn_close);
    }

    #endregion

    #region 初始化界面 加入联盟界面
    /// <summary>
    /// 初始化页面的公共组件和按钮
    /// </summary>
    void InitPage() {
        // Paths are relative to the page's root object and must match the prefab hierarchy.
        TalkItem_Mine = getChild("AllMain/TalkItem_Mine").gameObject;
        TalkItem_Other = getChild("AllMain/TalkItem_Other").gameObject;
        m_Flag_item = getChild("AllMain/Mid/Panels/UsualPanel/FlagItem").gameObject;
        m_MakeFriend_Pop = getChild("Popup/MakeFriend");
        m_Input = getElement<UIInput>(m_MakeFriend_Pop, "info_bg");
        m_input_tips = getElement<UILabel>(m_Input.transform, "Label");
        btn_close = getChild("Top/BuildFin/Btn_Return").gameObject;
        setButtonClickEvent(btn_close, OnReturn);
        UIToggle _memberTog = getElement<UIToggle>("AllMain/Mid/Btn_member");
        // The member toggle passes its own GameObject, so MemberTogChangeEvent can read the
        // toggle's current value.
        setToggleValueChangeEvent(_memberTog, this, "MemberTogChangeEvent", _memberTog.gameObject);
    }

    // 返回按钮
    void OnReturn(GameObject go) {
        // While the member list popup is open, the return button only closes it and the page
        // stays. A second press then leaves the page.
        if (MemListOpePopup.activeSelf)
        {
            CloseMemberPopup();
            return;
        }
        // The search page is shown again only if UIMgr still has it.
        UIData _searchPage = UIMgr.Instance.GetPage(EUIPage.UI_Search);
        if (_searchPage != null)
        {
            UIMgr.Instance.Show(EUIPage.UI_Search, null);
        }
        // Cleared before closing, so the next reader of Temp_LeagueMemberData does not get this
        // league's members.
        DataMgr.Instance.LeagueData.Temp_LeagueMemberData.Clear();
        UIData _mainMenuPage = UIMgr.Instance.GetPage(EUIPage.UI_MainMenu);
        UIData _chatPage = UIMgr.Instance.GetPage(EUIPage.UI_ChatSystem);
        // The main menu is hidden only when both it and the chat page exist.
        if (_mainMenuPage != null && _chatPage != null)
        {
            UIMgr.Instance.Hide(EUIPage.UI_MainMenu);
        }
        Close();
    }

    /// <summary>
    /// 初始化本联盟页面的某些不显示数据和按钮
    /// </summary>
    void ShowKey() {
        // Each button has a normal label and an enabled-state label. Both get the same text, so
        // the caption does not change whichever state is visible.
        UILabel _label = getElement<UILabel>("Top/BuildFin/lbl_Title");
        _label.text = I18N.T("union_144");
        _label = getElement<UILabel>("AllMain/Mid/Btn_Usual/Label");
        _label.text = I18N.T("alliance_7");
        _label = getElement<UILabel>("AllMain/Mid/Btn_Usual/Btn_Usual_enable/Label");
        _label.text = I18N.T("alliance_7");
        _label = getElement<UILabel>("AllMain/Mid/Btn_Comment/Label");
        _label.text = I18N.T("alliance_8");
        _label = getElement<UILabel>("AllMain/Mid/Btn_Comment/Btn_Cmment_enable/Label");
        _label.text = I18N.T("alliance_8");
        _label = getElement<UILabel>("AllMain/Mid/Btn_member/Label");
        _label.text = I18N.T("alliance_9");
        _label = getElement<UILabel>("AllMain/Mid/Btn_member/Btn_member_enable/Label");
        _label.text = I18N.T("alliance_9");
        _label = getElement<UILabel>("AllMain/Mid/Btn_Count/Label");
        _label.text = I18N.T("alliance_10");
        _label = getElement<UILabel>("AllMain/Mid/Btn_Count/Btn_Count_enable/Label");
        _label.text = I18N.T("alliance_10");
    }
    #endregion

    #region 加入的联盟 主要界面
    #region 刷新提示

    /// <summary>
    /// 总的刷新同盟提示方法 。
    /// </summary>
    void Upadte_All_Event_Count()
    {
        // Each updater skips its badge while the widget is still null, which is the case when
        // another league is shown, because only Init_UsualPanel_info_Main finds them.
        Upadte_Comment_Count();
        Upadte_Gift_Count();
        Upadte_Help_Count();
        Upadte_War_Count();
        Upadte_Donate_Count();
        Upadte_Shop_Count();
    }
    // 提示刷新API
    void Set_Main_Btn_Num_State(CoreEvent<int> e)
    {
        // Codes 1 to 6 refresh one badge each; any other value is ignored.
        switch (e.Data)
        {
            case 1:
                Upadte_Comment_Count();  //刷新宣言提示  
                break;
            case 2:
                Upadte_Gift_Count();     //刷新福利提示
                break;
            case 3:
                Upadte_Help_Count();     //刷新帮助提示
                break;
            case 4:
                Upadte_War_Count();      //刷新战争帮助提示
                break;
            case 5:
                Upadte_Donate_Count();      //刷新捐献提示
                break;
            case 6:
                Upadte_Shop_Count();        //刷新商店提示
                break;
        }
    }

    void Upadte_Comment_Count() {                                // 刷新同盟宣言提示
        // The comment badge only toggles visibility. Unlike the gift, help and war badges, it
        // shows no number.
        if (m_Alliance_Comment_spr != null)
        {
            if (DataMgr.Instance.LeagueData.UserLeagueInfo.Get_New_Comment_count() > 0)
            {
                m_Alliance_Comment_spr.SetActive(true);
            }
            else
            {
                m_Alliance_Comment_spr.SetActive(false);
            }
        }
    }

    void Upadte_Gift_Count() {                                   // 刷新同盟福利提示
        if (m_Alliance_Gift_spr != null)
        {
            // Gift and help counts come from UserData, while the war count comes from
            // UserLeagueInfo. Each badge shows when its count is above zero, and its text comes
            // from Format_Num called with 99 and "...".
            if (DataMgr.Instance.UserData.Alliance_LEAGUE_GIFT > 0)
            {
                m_Alliance_Gift_spr.SetActive(true);
                m_Alliance_Gift_Num.text = UnityEngineExtends.Format_Num(DataMgr.Instance.UserData.Alliance_LEAGUE_GIFT, 99, "...");
            }
            else
            {
                m_Alliance_Gift_spr.SetActive(false);
            }
        }
    }

    void Upadte_Help_Count() {                                   // 刷新同盟帮助提示
        if (m_Alliance_Help_spr != null)
        {
            if (DataMgr.Instance.UserData.Alliance_HELP_NUM > 0)
            {
                m_Alliance_Help_spr.SetActive(true);
                m_Alliance_Help_Num.text = UnityEngineExtends.Format_Num(DataMgr.Instance.UserData.Alliance_HELP_NUM, 99, "...");
            }
            else
            {
                m_Alliance_Help_spr.SetActive(false);
            }
        }
    }

    void Upadte_War_Count() {                                    // 刷新同盟战争提示
        if (m_Alliance_WC_spr != null)
        {
            if (DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueWar_Count > 0)
            {
                m_Alliance_WC_spr.SetActive(true);
                m_Alliance_WC_Num.text = UnityEngineExtends.Format_Num(DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueWar_Count, 99, "...");
            }
            else
            {
                m_Alliance_WC_spr.SetActive(false);
            }
        }
    }

    void Upadte_Donate_Count() {                                // 刷新同盟捐献提示
        if (m_Alliance_Donate_spr != null)
        {
            if (DataMgr.Instance.LeagueData.UserLeagueInfo.Get_New_REFESH_PRICE_count() > 0)
            {
                m_Alliance_Donate_spr.SetActive(true);
            }
            else
                m_Alliance_Donate_spr.SetActive(false);
        }
    }

    void Upadte_Shop_Count() {                                // 刷新同盟商店提示
        if (m_Alliance_Shop_spr != null)
        {
            // Shown for a new group-buy count or for any entry in
            // AllianceShopDataModel.GroupPurchaseItemDatas. The badge therefore stays while that
            // list is non-empty, even when the count is zero.
            if (DataMgr.Instance.LeagueData.UserLeagueInfo.Get_New_GROUP_BUY_count() > 0)
            {
                m_Alliance_Shop_spr.SetActive(true);
            }
            else if (AllianceShopDataModel.GroupPurchaseItemDatas.Count > 0)
            {
                m_Alliance_Shop_spr.SetActive(true);
            }
            else
                m_Alliance_Shop_spr.SetActive(false);
        }
    }
    #endregion


    #region 总初始化 / 刷新联盟界面

    // flag
    void Update_League_flag(Transform _parent, LeagueFlagInfo _info) {
        // The first call adds a LeagueFlag_Item to the template object, moves it under _parent and
        // schedules the render-queue adjustment. Later calls only refresh the existing component
        // and reparent it. Both branches use the one m_Flag_item, so one flag exists at a time.
        if (!Flag_Have_Add_Mgr)
        {
            Flag_Have_Add_Mgr = true;
            m_Flag_item.SetActive(true);
            m_Flag_item.AddComponent<LeagueFlag_Item>().InitFields(_info,3020);
            UIUsefulTool.SetGridChild(m_Flag_item, _parent, true);
            // Invoke finds the method by its name string, so this text must match
            // Set_Flag_FAX_RendQ exactly.
            Invoke("Set_Flag_FAX_RendQ",0.3f); // 延时设置层级关系为Language的下一层
        }
        else {
            m_Flag_item.GetComponent<LeagueFlag_Item>().Update_Flag_All(_info);
            UIUsefulTool.SetGridChild(m_Flag_item, _parent, true);
        }
    }

    // 延迟设置fax层级关系
    void Set_Flag_FAX_RendQ() {
        // Picks a sprite in whichever info panel is active and sets the flag's queue one above
        // that sprite's draw call; for example, a draw call queue of 3005 gives 3006. A sprite
        // only has a drawCall after NGUI has built its panel. While it is null, or while neither
        // panel is active, the method reschedules itself every 0.3 seconds.
        UISprite _lbl = null;
        if (MainInfoPanel != null && MainInfoPanel.activeSelf)
        {
            _lbl = getElement<UISprite>(MainInfoPanel.transform, "Language");
        }
        else if (OtherInfoPanel != null && OtherInfoPanel.activeSelf)
        {
            _lbl = getElement<UISprite>(OtherInfoPanel.transform, "AllyName");
        }

        if (_lbl != null && _lbl.drawCall != null)
        {
            m_Flag_item.GetComponent<LeagueFlag_Item>().Set_Fax_RendQ(_lbl.drawCall.renderQueue + 1);
        }
        else {
            Invoke("Set_Flag_FAX_RendQ",0.3f);
        }
    }

    // 刷新旗帜
    void Event_Update_Flag(CoreEvent<bool> e) {
        // Only the own-league panel is refreshed here, from the own league's flag. The flag of
        // another league is set through SetUsualPanelInfo_Other.
        if (MainInfoPanel.activeSelf)
        {
            m_Flag_item.GetComponent<LeagueFlag_Item>().Update_Flag_All(DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueFlag);
        }
    }

    /// <summary>
    /// Besides disabling the button, it tints the spr_Pic child fully black so the locked entry
    /// looks inactive.
    /// </summary>
    void ColseConBtn(UIButton btn) {                        // 禁用某些界面的点击操作
        setButtonDisable(btn);
        getElement<UISprite>(btn.transform, "spr_Pic").color = new Color32(0, 0, 0, 255);
    }

    /// <summary>
    /// The language table row is keyed by the id as text. key_name gives the I18N key and icon_2
    /// the flag sprite. The labels are read from MainInfoPanel, so the own-league panel must have
    /// been found.
    /// </summary>
    void AllicLangueSetFunc(int id) {
        languageLable = getElement<UILabel>(MainInfoPanel.transform, "Language/lbl_LanType");
        languageFlg = getElement<UISprite>(MainInfoPanel.transform, "Language/spr_Country");
        string key = ConfigMgr.Instance.getTable("language")[id.ToString()]["key_name"];
        languageLable.text = I18N.T(key);
        languageFlg.spriteName = ConfigMgr.Instance.getTable("language")[id.ToString()]["icon_2"];
    }

    /// <summary>
    /// Lets other code close the member operation popup through EventSysteam.OnCloseMemberPop.
    /// </summary>
    private void OnCloseMemberPop() {
        closePopup();
    }

    private void OnUpdateAllianceGiftUI() {
        // Unity's bool test skips a panel that was never found or has been destroyed. Both panels
        // show the own league's GiftLevel.
        if (MainInfoPanel)
        {
            getElement<UILabel>(MainInfoPanel.transform, "lbl_AllGift").text = string.Format(I18N.T("alliance_14"), DataMgr.Instance.LeagueData.UserLeagueInfo.GiftLevel);
        }
        if (OtherInfoPanel) {
            getElement<UILabel>(OtherInfoPanel.transform, "AllPresent/lbl_lv").text = string.Format(I18N.T("alliance_14"), DataMgr.Instance.LeagueData.UserLeagueInfo.GiftLevel);
        }
    }
    #endregion

    #region 主界面(刷新已加入的联盟的信息)
    /// <summary>
    /// 初始化 已加入联盟的显示界面
    /// </summary>
    void Init_UsualPanel_info_Main() {
		// Finds the badge widgets and puts zero and empty placeholders into every info label
		// before league data arrives. It then binds each control-grid button and its caption, and
		// disables the shop, donate and tech buttons when the league castle state is 0.
		MainInfoPanel = getChild("AllMain/Mid/Panels/UsualPanel/Main").gameObject;
        Transform conBtnTab = MainInfoPanel.transform.FindChild("ScrollView/ContralGrid");

        // 联盟战争刷新提示
        m_Alliance_WC_spr = MainInfoPanel.transform.FindChild("ScrollView/ContralGrid/Con_War/sprNum").gameObject;
        m_Alliance_WC_Num = m_Alliance_WC_spr.transform.FindChild("lbl_Num").GetComponent<UILabel>();

        // 联盟帮助刷新提示
        m_Alliance_Help_spr = MainInfoPanel.transform.FindChild("ScrollView/ContralGrid/Con_Help/sprNum").gameObject;
        m_Alliance_Help_Num = m_Alliance_Help_spr.transform.FindChild("lbl_Num").GetComponent<UILabel>();

        // 联盟福利刷新提示
        m_Alliance_Gift_spr = MainInfoPanel.transform.FindChild("Btn_pres/spr_Num").gameObject;
        m_Alliance_Gift_Num = m_Alliance_Gift_spr.transform.FindChild("Label").GetComponent<UILabel>();


        m_Alliance_Comment_spr = getChild("AllMain/Mid/Btn_Comment/sprNum").gameObject;   // 联盟宣言刷新提示

        /// 联盟捐献 刷新提示 && 联盟商店 刷新提示
        m_Alliance_Donate_spr = MainInfoPanel.transform.FindChild("ScrollView/ContralGrid/Con_Donate/sprNum").gameObject;   
        m_Alliance_Shop_spr = MainInfoPanel.transform.FindChild("ScrollView/ContralGrid/Con_Shop/sprNum").gameObject;

		getElement<UILabel>(MainInfoPanel.transform, "UserName/lbl_UName").text = string.Format(I18N.T("alliance_11"), string.Empty);		    // 盟主名
        getElement<UILabel>(MainInfoPanel.transform, "lbl_AllLv").text = string.Format(I18N.T("alliance_12"), 0);							        // 联盟等级
        getElement<UILabel>(MainInfoPanel.transform, "lbl_AllPopNum").text = string.Format(I18N.T("alliance_13"), 0, 0);				        // 联盟人数
        getElement<UILabel>(MainInfoPanel.transform, "lbl_AllGift").text = string.Format(I18N.T("alliance_14"), 0);						        // 联盟福利
        getElement<UILabel>(MainInfoPanel.transform, "AllStrNum/lbl_lv").text = string.Format(I18N.T("alliance_2_3"), 0);                 // 联盟战力
		MainInfoPanel.SetActive(true);
		Upadte_All_Event_Count();                            // 刷新界面提示

        setButtonClickEvent(getElement<UIButton>(MainInfoPanel.transform, "Btn_mail"), BtnEvent_AllianceEmail);
        setButtonClickEvent(getElement<UIButton>(MainInfoPanel.transform, "Btn_pres"), BtnEvent_AllianceGift);
        UILabel _label = getElement<UILabel>(MainInfoPanel.transform, "Btn_mail/Label");
        _label.text = I18N.T("mail");
        _label = getElement<UILabel>(MainInfoPanel.transform, "Btn_pres/Label");
        _label.text = I18N.T("union_141");

        // 联盟信息显示
        setButtonClickEvent(getElement<UIButton>(MainInfoPanel.transform, "Btn_Upgrade"), BtnEvent_StrengthPOP);
		// 联盟帮助按钮
		setButtonClickEvent(getElement<UIButton>(conBtnTab, "Con_Help"), ConBtnEventHelpPanel);
		_label = getElement<UILabel>(conBtnTab, "Con_Help/lbl_Name");
		_label.text = I18N.T("union_help_7");
        // 联盟战争按钮
        setButtonClickEvent(getElement<UIButton>(conBtnTab, "Con_War"), ConBtnEventWarPanel);
		_label = getElement<UILabel>(conBtnTab, "Con_War/lbl_Name");
		_label.text = I18N.T("mass_13");
		// 联盟捐献
		setButtonClickEvent(getElement<UIButton>(conBtnTab, "Con_Donate"), ConBtnEventDonatePanel);
		_label = getElement<UILabel>(conBtnTab, "Con_Donate/lbl_Name");
		_label.text = I18N.T("city_interior_18");
		// 联盟科技按钮
		setButtonClickEvent(getElement<UIButton>(conBtnTab, "Con_Tech"), ConBtnEventTechPanel);
		_label = getElement<UILabel>(conBtnTab, "Con_Tech/lbl_Name");
		_label.text = I18N.T("union_95");
		// The tech badge is hidden here, and none of the badge updaters turns it back on.
		MainInfoPanel.transform.FindChild("ScrollView/ContralGrid/Con_Tech/sprNum").gameObject.SetActive(false);
		// 联盟转移
		setButtonClickEvent(getElement<UIButton>(conBtnTab, "Con_Trans"), ConBtnEventTransPanel);
		_label = getElement<UILabel>(conBtnTab, "Con_Trans/lbl_Name");
		_label.text = I18N.T("union_139");
		// 联盟增兵
		setButtonClickEvent(getElement<UIButton>(conBtnTab, "Con_Troop"), ConBtnEventReinForcePanel);
		_label = getElement<UILabel>(conBtnTab, "Con_Troop/lbl_Name");
		_label.text = I18N.T("union_140");
		// 联盟任务
		setButtonClickEvent(getElement<UIButton>(conBtnTab, "Con_Mission"), ConBtnEventMissionPanel);
		_label = getElement<UILabel>(conBtnTab, "Con_Mission/lbl_Name");
		_label.text = I18N.T("task_4");
        // 联盟商店
        setButtonClickEvent(getElement<UIButton>(conBtnTab, "Con_Shop"), ConBtnEventLeagueShop);
        _label = getElement<UILabel>(conBtnTab, "Con_Shop/lbl_Name");
        _label.text = I18N.T("union_building_5");
        // 联盟管理
        setButtonClickEvent(getElement<UIButton>(conBtnTab, "Con_Manage"), ConBtnEventManagerPanel);
        _label = getElement<UILabel>(conBtnTab, "Con_Manage/lbl_Name");
        _label.text = I18N.T("alliance_administration");
		// 判断联盟建筑是否存在 决定开启 UI按钮状态
        if (DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueCastle_State == 0)
		{
            // ConBtnEventLeagueShop also refuses any castle state other than 1 when it is clicked.
            ColseConBtn(getElement<UIButton>(MainInfoPanel.transform, "ScrollView/ContralGrid/Con_Shop"));
            ColseConBtn(getElement<UIButton>(MainInfoPanel.transform, "ScrollView/ContralGrid/Con_Donate"));
            ColseConBtn(getElement<UIButton>(MainInfoPanel.transform, "ScrollView/ContralGrid/Con_Tech"));
		}
	}

    /// <summary>
    /// 刷新本联盟界面
    /// </summary>
    /// <param name="league"></param>
    void SetUsualPanelInfo_Main(UserLeague league) {
        // Called from OnRefreshMainLeaguePanel with LeagueData.UserLeagueInfo, which is also where
        // the language id below is read.
        if (league == null || MainInfoPanel == null)
        {
            Log.E("league或者MainInfoPanel是空的！！！");
            return;
        }

        #region 刷新的数据
        Transform _parent = MainInfoPanel.transform.FindChild("flag");      // 旗子插到这
        Update_League_flag(_parent, league.LeagueFlag);
        // The name shows the tag in brackets followed by the name; for example, tag ABC and name
        // Wolves give [ABC]Wolves.
        getElement<UILabel>(MainInfoPanel.transform, "AllName/lbl_AName").text = string.Format("[{0}]{1}", league.LeagueTag, league.LeagueName); //联盟名
        getElement<UILabel>(MainInfoPanel.transform, "UserName/lbl_UName").text = string.Format(I18N.T("alliance_11"), league.LeaderName);		    // 盟主名
        getElement<UILabel>(MainInfoPanel.transform, "lbl_AllLv").text = string.Format(I18N.T("alliance_12"), league.LeagueLevel);							// 联盟等级
        getElement<UILabel>(MainInfoPanel.transform, "lbl_AllPopNum").text = string.Format(I18N.T("alliance_13"), league.LeagueMebCount, league.MaxMemeber);	// 联盟人数
        getElement<UILabel>(MainInfoPanel.transform, "lbl_AllGift").text = string.Format(I18N.T("alliance_14"), league.GiftLevel);						    // 联盟福利
        getElement<UILabel>(MainInfoPanel.transform, "AllStrNum/lbl_lv").text = string.Format(I18N.T("alliance_2_3"), league.LeaguePower);					// 联盟实力
		int id = DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueLanguage;														// 联盟语言
        languageLable = getElement<UILabel>(MainInfoPanel.transform, "Language/lbl_LanType");
        languageFlg = getElement<UISprite>(MainInfoPanel.transform, "Language/spr_Country");
        string key = ConfigMgr.Instance.getTable("language")[id.ToString()]["key_name"];
        languageLable.text = I18N.T(key);
        languageFlg.spriteName = ConfigMgr.Instance.getTable("language")[id.ToString()]["icon_2"];
        #endregion

    }
    #endregion

    #region 其他界面(没有加入联盟的其他联盟界面)
    /// <summary>
    /// 初始化 未加入的联盟的显示界面 (其次处理)
    /// </summary>
    void Init_UsualPanel_info_other() {
        // Only finds and shows the panel; SetUsualPanelInfo_Other fills its labels and buttons.
        OtherInfoPanel = getChild("AllMain/Mid/Panels/UsualPanel/Other").gameObject;
        OtherInfoPanel.SetActive(true);
    }

    void SetUsualPanelInfo_Other(UserLeague league) {
        // A null league leaves the panel as it is.
        if (league == null)
        {
            return;
        }
        getElement<UILabel>(OtherInfoPanel.transform, "AllyName/lbl_AName").text = string.Format("[{0}]{1}", league.LeagueTag, league.LeagueName);			 // 联盟名
        getElement<UILabel>(OtherInfoPanel.transform, "UserName/lbl_Name").text = string.Format(I18N.T("alliance_11"), league.LeaderName);							// 盟主名
        // N0 groups digits with no decimals; for example, 1234567 becomes 1,234,567 in an English
        // culture.
        getElement<UILabel>(OtherInfoPanel.transform, "FightNum/lbl_cont").text = string.Format(I18N.T("alliance_2_3"), league.LeaguePower.ToString("N0"));         // 联盟战力
        getElement<UILabel>(OtherInfoPanel.transform, "lbl_PopNum").text = string.Format(I18N.T("alliance_13"), league.LeagueMebCount, league.MaxMemeber);		// 联盟人数
        getElement<UILabel>(OtherInfoPanel.transform, "ScrollView/Label").text = league.LeagueManifesto;													// 联盟宣言
        getElement<UILabel>(OtherInfoPanel.transform, "AllPresent/lbl_lv").text = string.Format(I18N.T("alliance_14"), league.GiftLevel);						// 联盟福利
        getElement<UILabel>(OtherInfoPanel.transform, "lbl_lv").text = string.Format(I18N.T("alliance_12"), league.LeagueLevel);								// 联盟等级
		int id = league.LeagueLanguage;																												// 联盟语言
        languageLable = getElement<UILabel>(OtherInfoPanel.transform, "Language/lbl_LanType");
        languageFlg = getElement<UISprite>(OtherInfoPanel.transform, "Language/spr_Country");
        string key = ConfigMgr.Instance.getTable("language")[id.ToString()]["key_name"];
        languageLable.text = I18N.T(key);
        languageFlg.spriteName = ConfigMgr.Instance.getTable("language")[id.ToString()]["icon_2"];
        // 刷新旗帜
        Transform _parent = OtherInfoPanel.transform.FindChild("flag");      // 旗子插到这
        Update_League_flag(_parent,league.LeagueFlag);

        // 刷新按钮状态 Btn_Join
		UIButton JoinBtn = getElement<UIButton>(OtherInfoPanel.transform, "Btn_Join");
		UIButton FriendlyBtn = getElement<UIButton>(OtherInfoPanel.transform, "Btn_Friendly");
        // A player with no league of their own sees only the join button, centred at x 0. Joining
        // is blocked while an application to this league is pending.
        if (DataMgr.Instance.LeagueData.SelfLeagueID == 0)		// 未加入同盟——0
        {
			// 禁用宣战按钮
			FriendlyBtn.gameObject.SetActive(false);
			JoinBtn.transform.localPosition = new Vector3(0, -549, 0);
            // 请求中的同盟不可以加入
            if (DataMgr.Instance.LeagueData.isAppliedthisLeague(league.LeagueID))
            {
				setButtonDisable(JoinBtn, I18N.T("alliance_17"));
                // onClick is cleared too, so a handler bound by an earlier refresh of this panel
                // no longer fires.
                JoinBtn.onClick.Clear();
            }
            else
            {
				setButtonEnable(JoinBtn, I18N.T("alliance_16"));
				setButtonClickEvent(JoinBtn, this, "OnJoinLeague");
            }
        }
        else {
            // A player who is in a league sees two buttons side by side at x -100 and 100. The
            // join button is reused as the declare-war button.
            JoinBtn.transform.localPosition = new Vector3(-100, -549, 0);
            FriendlyBtn.transform.localPosition = new Vector3(100, -549, 0);
            FriendlyBtn.gameObject.SetActive(true);
            // Both buttons become active only for a different league, when the player's LeagueRank
            // is at least 4 and declare_war equals 6. Otherwise both are disabled and their
            // handlers cleared. Operation 1 is bound to the war button and 2 to the friendship
            // button.
            if (league.LeagueID != DataMgr.Instance.LeagueData.SelfLeagueID && DataMgr.Instance.UserData.LeagueRank >= 4 && (league.declare_war==6))
            {
				setButtonEnable(JoinBtn, I18N.T("union_battle_32"));
				setButtonClickEvent(JoinBtn, this,"Btn_Declare_War",league.LeagueID,league.LeagueName,1);
				setButtonEnable(FriendlyBtn, I18N.T("union_friendship_1"));
				setButtonClickEvent(FriendlyBtn, this, "Btn_Declare_War", league.LeagueID, league.LeagueName, 2);
            }
            else {
                setButtonDisable(JoinBtn, I18N.T("union_battle_32"));
                JoinBtn.onClick.Clear();
				setButtonDisable(FriendlyBtn, I18N.T("union_friendship_1"));
				FriendlyBtn.onClick.Clear();
            }
        }
    }

	/// <summary>
	/// Hides this page before opening the mail writer addressed to the alliance, with user id 0 and
	/// empty names.
	/// </summary>
	private void BtnEvent_AllianceEmail()
	{
		Hide();
		Email_User_info _userInfo = new Email_User_info(0, string.Empty, string.Empty, (int)MailTarget.Ally);
		UIMgr.Instance.Open(EUIPage.UI_Email_Write, _userInfo);
	}

    private void BtnEvent_AllianceGift() {
        Hide();
        UIMgr.Instance.Open(EUIPage.UI_Alliance_Gift);
    }

	// 这里显示战力统计界面
	private void BtnEvent_StrengthPOP() {
        UIMgr.Instance.Open(EUIPage.UI_Alliance_strengthPOP);
	}

	private void ConBtnEventHelpPanel() {
        UIMgr.Instance.Open(EUIPage.UI_AllianceHelp, 1);
	}

	/// <summary>
	/// Only sends the request; no war page is opened here.
	/// </summary>
	private void ConBtnEventWarPanel() {
        NetMgr.Instance.NetMsgAllianceCastle.Get_League_Fight_List_Request(0);
	}

	private void ConBtnEventDonatePanel() {
        // The donate page id goes with the request. The current time is saved under AREFESHPRICET
        // before the donate badge is refreshed, and event 324 is then sent with
        // EButton.BtnAlliance.
        NetMgr.Instance.NetMsgAllianceCastle.League_Donate_Info_Request(0, EUIPage.UI_Alliance_Donate_Res);
        PlayerPrefs.SetString("AREFESHPRICET", DateTimeUtil.NowtoUTP().ToString());		// 保存 联盟捐献时间
        Upadte_Donate_Count();																// 更新联盟捐献 刷新提示
		EventMgr.Instance.DispatchEvent<EButton>(new CoreEvent<EButton>(324, EButton.BtnAlliance));
	}

	private void ConBtnEventTechPanel() {
        NetMgr.Instance.NetMsgAllianceCastle.League_Technology_Base_Info_Request(EUIPage.UI_Alliance_Technology);
	}

	private void ConBtnEventTransPanel() {
		// The list popup is activated before the request, because OnSetMemeberPopup fills it only
		// while it is active. Operation type 1 here and 2 in ConBtnEventReinForcePanel choose the
		// button each row gets.
		MemListOpePopup.SetActive(true);
        NetMgr.Instance.UINetAlliaceMsg.Get_LeagueMember_List_Request(DataMgr.Instance.LeagueData.SelfLeagueID, 1);
	}

	private void ConBtnEventReinForcePanel() {
		MemListOpePopup.SetActive(true);
        NetMgr.Instance.UINetAlliaceMsg.Get_LeagueMember_List_Request(DataMgr.Instance.LeagueData.SelfLeagueID, 2);
	}

	private void ConBtnEventMissionPanel() {
		DailyTaskMgr.Instance.Get_Daily_Task_Request(TaskType.AllianceTask);
	}

    private void ConBtnEventLeagueShop() {
        // Opens the shop only when LeagueCastle_State is exactly 1; otherwise a dialog is shown
        // and nothing else happens. On success, the shop page is opened and its list requested
        // before this page hides, and the visit time is saved under AGROUPBUYT.
        if (DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueCastle_State != 1)
        {
            UIMgr.Instance.PopupDialog(null, I18N.T("alliance_administration_11_1"), I18N.T("magic_btn_4"), I18N.T("union_shop_info"));
            return;
        }

        UIMgr.Instance.Open(EUIPage.UI_AllianceShop);
        AllianceShopMgr.Instance.c2s_league_build_shop_list_request();
        Hide(); 
        PlayerPrefs.SetString("AGROUPBUYT", DateTimeUtil.NowtoUTP().ToString());
        EventMgr.Instance.DispatchEvent<EButton>(new CoreEvent<EButton>(324, EButton.BtnAlliance));
    }


	// 联盟管理
	private void ConBtnEventManagerPanel() {
        UIMgr.Instance.Open(EUIPage.UI_AllianceManger);
	}
    #endregion


	#region 其他联盟
	/// <summary>
	/// 联盟宣战
	/// </summary>
	/// <param name="_leagueid">目标Id</param>
	void Btn_Declare_War(uint _leagueid, string _leagueName, int _opeartion) {
		// The join/war button is disabled at once for both operations, before the request is sent
		// or the popup opens.
		setButtonDisable(getElement<UIButton>(OtherInfoPanel.transform, "Btn_Join"), I18N.T("union_battle_32"));
        if (_opeartion == 1)
        {
            NetMgr.Instance.NetMsgAllianceCastle.League_Declare_War_Request(_leagueid);
        }
        else {
            Open_MakeFriend(_leagueid, _leagueName);
        }
	}

	// 加入 联盟
	void OnJoinLeague() {
		// No join request is sent for the league the player already belongs to.
		if (m_Choiced_Leagueid != DataMgr.Instance.LeagueData.SelfLeagueID)
		{
            NetMgr.Instance.UINetAlliaceMsg.Send_Join_League_Request(m_Choiced_Leagueid, DataMgr.Instance.UserData.UserID);
		}
	}

	// 刷新 联盟状态事件
	void OnRefreshMainLeaguePanel(CoreEvent<bool> e) {
		// true refreshes the own-league panel from UserLeagueInfo; false refreshes the
		// other-league panel from TempUserLeague.
		if (e.Data == true)
		{
			SetUsualPanelInfo_Main(DataMgr.Instance.LeagueData.UserLeagueInfo);
		}
		else {
			SetUsualPanelInfo_Other(DataMgr.Instance.LeagueData.TempUserLeague);
		}
	}

	// 刷新其他联盟主界面
	void OnRefreshMainOtherPanel(CoreEvent<bool> e) {
		// Marks the join button as already applied; the event's bool is not read.
		setButtonDisable(getElement<UIButton>(OtherInfoPanel.transform, "Btn_Join"), I18N.T("alliance_17"));
	}
    #endregion

    // 弹出征友窗口
    Transform m_MakeFriend_Pop;           // 征友弹出息
    UIInput m_Input;                      // 发送给主同盟的内容
    UILabel m_input_tips;                 // 提示框
    /// <summary>
    /// Fills the popup texts, wires the input change handler and the send and cancel buttons, then
    /// shows the popup. The league id is bound into the send button's handler, so Btn_MakeFriend
    /// targets the league whose friendship button was pressed.
    /// </summary>
    void Open_MakeFriend(uint _leagueId, string _leagueName) {

        UILabel _label = getElement<UILabel>(m_MakeFriend_Pop, "temp_BG/PosName");
        _label.text = I18N.T("union_friendship_1");                       // 征友标题

        _label = getElement<UILabel>(m_MakeFriend_Pop, "Label_tips");      // 提示1
        _label.text = string.Format(I18N.T("union_friendship_2"), _leagueName);

        _label = getElement<UILabel>(m_MakeFriend_Pop, "Label_tips1");      // 提示2 
        _label.text = I18N.T("union_friendship_3");

        _label = getElement<UILabel>(m_MakeFriend_Pop, "btnCancel/Label");
        _label.text = I18N.T("research_btn_2");

        _label = getElement<UILabel>(m_MakeFriend_Pop, "btnSearch/Label");
        _label.text = I18N.T("mail_send");

        //****************** 输入框 回调
        UILabel _Count_t = getElement<UILabel>(m_MakeFriend_Pop, "info_bg/Lbl_Count");              // 计数
        UILabel _loitemname_t = getElement<UILabel>(m_MakeFriend_Pop, "info_bg/Label");             // 刷新限制
        EventDelegate eventDelegate2 = new EventDelegate(this, "InputChangeEvent");
        // Parameter order matters. The third parameter, the Lbl_Count label, arrives in
        // InputChangeEvent as _lbl_limit and receives the count. The second, info_bg/Label,
        // arrives as _lbl and is not written there.
        eventDelegate2.parameters[0] = new EventDelegate.Parameter(m_Input);                       
        eventDelegate2.parameters[1] = new EventDelegate.Parameter(_loitemname_t);
        eventDelegate2.parameters[2] = new EventDelegate.Parameter(_Count_t);
        m_Input.onChange.Add(eventDelegate2);

        //****************** 按钮 回调
        setButtonClickEvent(getElement<UIButton>(m_MakeFriend_Pop, "btnSearch"), this, "Btn_MakeFriend", _leagueId);
        setButtonClickEvent(getElement<UIButton>(m_MakeFriend_Pop, "btnCancel"), this, "Btn_Cancle_Pop");
        setButtonClickEvent(getElement<UIButton>(m_MakeFriend_Pop, "BlackBg"), this, "Btn_Cancle_Pop");

        //提示词
        m_input_tips.text = I18N.T("union_friendship_4");


        m_MakeFriend_Pop.gameObject.SetActive(true);
    }

    //************** input 事件
    string m_String_pre = "";
    /// <summary>
    /// m_String_pre holds the last accepted text, which is restored whenever a change goes over the
    /// limit.
    /// </summary>
    string m_String_now = "";
    int m_conten_count = 0;

    void InputChangeEvent(UIInput _input, UILabel _lbl, UILabel _lbl_limit) {
        m_String_now = _input.value;
        // Counts bytes, not characters. With a single-byte default encoding, 50 letters are
        // accepted and show 50/50, and typing a 51st restores the previous 50-letter text. With a
        // multibyte encoding, fewer characters fit.
        m_conten_count = System.Text.Encoding.Default.GetByteCount(m_String_now);
        if (m_conten_count > WordNumLimit)
        {
            // On overflow the counter label keeps its previous text.
            _input.value = m_String_pre;
            m_conten_count = WordNumLimit;
            return;
        }
        else
        {
            m_String_pre = m_String_now;
            _lbl_limit.text = string.Format("{0}/{1}", m_conten_count, WordNumLimit);
        }

    }

    /// 针对_leagueid 征友 提交联盟信息
    void Btn_MakeFriend(uint _leagueid) {
        // Sends whatever the input holds, then closes the popup and disables the friendship button
        // with its handler cleared, so the message cannot be sent twice from this view.
        NetMgr.Instance.NetMsgAllianceCastle.League_Make_Friendly_Request(_leagueid, m_Input.value);
        Btn_Cancle_Pop();
        UIButton _btn = getElement<UIButton>(OtherInfoPanel.transform, "Btn_Friendly");          // 提示不可征友
        setButtonDisable(_btn, I18N.T("union_friendship_1"));
        _btn.onClick.Clear();   // 处理 确认按钮
    }

    /// 点击取消 关闭弹出息
    void Btn_Cancle_Pop() {
        m_MakeFriend_Pop.gameObject.SetActive(false);
    }

    #region 成员界面
    /// <summary>
    /// Five rank tabs, Tab_1 to Tab_5, exist both in the member panel and in the member list popup.
    /// Each tab toggle gets a delegate carrying its own GameObject and its rank number for
    /// ToggleEventFoldTab. The castle picker has three slots, City0 to City2.
    /// </summary>
    void Init_Member_Panel() {
        m_Mem_ScrollView = getChild("AllMain/Mid/Panels/MumberPanel/ScrollView").GetComponent<UIScrollView>();
        MemTabGrid = getChild("AllMain/Mid/Panels/MumberPanel/ScrollView/TabGrid");					        // Tab列表
        MemberItem = getChild("AllMain/MemItem").gameObject;											            // 成员info
        UIToggle _tog = null; EventDelegate _event = null;
        // i runs from 1 to 5, so the rank numbers match the Tab_ suffixes and the leagueRank
        // values used when rows are placed.
        for (int i = 1; i < 6; i++)
        {
            _tog = getElement<UIToggle>(MemTabGrid, string.Format("Tab_{0}/Btn_Bg", i));
            _event = new EventDelegate(this, "ToggleEventFoldTab");
            _event.parameters[0] = new EventDelegate.Parameter(_tog.gameObject);
            _event.parameters[1] = new EventDelegate.Parameter(i);
            _tog.onChange.Add(_event);
        }

        MemOperPopup = getChild("Popup/MemberPop").gameObject;											            // 成员操作
        MemBtn_Close = getElement<UIButton>(MemOperPopup.transform, "BlackBg");											// 关闭
        MemBtn_Get_Out = getElement<UIButton>(MemOperPopup.transform, "Grid/Btn_Out");									// 驱出
        MemBtn_Up_Rank = getElement<UIButton>(MemOperPopup.transform, "Grid/Btn_Up");									// 提升
        MemBtn_Give_Gift = getElement<UIButton>(MemOperPopup.transform, "Grid/Btn_Gift");								// 送礼
        MemBtn_Look_Info = getElement<UIButton>(MemOperPopup.transform, "Grid/Btn_Detail");								// 详情
        MemBtn_Send_Email = getElement<UIButton>(MemOperPopup.transform, "Grid/Btn_Mail");								// 邮件
        MemBtn_Army_Help = getElement<UIButton>(MemOperPopup.transform, "Grid/Btn_Enforce");							// 增援
        MemBtn_Res_Help = getElement<UIButton>(MemOperPopup.transform, "Grid/Btn_Help");								// 资源援助
        MemBtn_Down_Rank = getElement<UIButton>(MemOperPopup.transform, "Grid/Btn_Down");								//降级
        setButtonClickEvent(MemBtn_Close, this, "closePopup");														// 回调

		m_MemList_ScrollView = getChild("Popup/MumberPanel/ScrollView").GetComponent<UIScrollView>();
        MemListOpePopup = getChild("Popup/MumberPanel").gameObject;							  						// 弹出成员列表界面
        MemListOpePopup.SetActive(false);                                   // hidden until the transfer or reinforce button opens it
        MemListPopupGrid = getChild(MemListOpePopup.transform, "ScrollView/TabGrid");					        // Tab列表
        for (int i = 1; i < 6; i++)
        {
            _tog = getElement<UIToggle>(MemListPopupGrid, string.Format("Tab_{0}/Btn_Bg", i));
            _event = new EventDelegate(this, "ToggleEventFoldTab");
            _event.parameters[0] = new EventDelegate.Parameter(_tog.gameObject);
            _event.parameters[1] = new EventDelegate.Parameter(i);
            _tog.onChange.Add(_event);
        }

        MemCityPopup = getChild("Popup/CityPop").gameObject;												// 弹出城池列表界面
        setButtonClickEvent(getElement<UIButton>(MemCityPopup.transform, "BlackBg"), this, "CloseTarnsPopup");
        for (int i = 0; i < 3; i++)
        {
            _tog = getElement<UIToggle>(MemCityPopup.transform, string.Format("Citys/City{0}", i));
            setToggleValueChangeEvent(_tog, this, "CityToggleChangeEvent", _tog.gameObject);
        }
    }
    #endregion

    #region 成员界面事件
    /// <summary>
    /// 宣言界面	
    /// </summary>
    void CommentTogChangeEvent(GameObject go) {
        // When the toggle turns on, saves the current time under ACommentT and sends event 324
        // with EButton.BtnAlliance.
        UIToggle _tog = go.GetComponent<UIToggle>();
        if (_tog.value == true)
        {
            PlayerPrefs.SetString("ACommentT", DateTimeUtil.NowtoUTP().ToString());			// 保存 宣言时间
            EventMgr.Instance.DispatchEvent<EButton>(new CoreEvent<EButton>(324, EButton.BtnAlliance));
        }
    }

    /// <summary>
    /// 成员界面点击
    /// </summary>
    void MemberTogChangeEvent(GameObject go) {
        UIToggle _tog = go.GetComponent<UIToggle>();
        if (_tog.value == true)
        {
            // Selecting the member tab requests the shown league's member list with operation type
            // 1. Leaving the tab removes all rows and folds every tab.
            NetMgr.Instance.UINetAlliaceMsg.Get_LeagueMember_List_Request(m_Choiced_Leagueid, 1);
        }
        else if (MemTabGrid)
        {
            ClearMemberPanel(MemTabGrid);
            for (int i = 1; i < 6; i++)
            {
                getChild(MemTabGrid, string.Format("Tab_{0}/infoPanel", i)).gameObject.SetActive(false);
            }
        }
    }
    #endregion

    #region 主联盟成员界面操作

	UIScrollView m_Mem_ScrollView;
	Transform MemTabGrid;
	GameObject MemberItem;


	#region ini
	/// <summary>
	/// 刷新成员滚动界面	
	/// </summary>
	void OnSetMemberPanel(CoreEvent<bool> e) {
		// Ignored while the member list popup is open, because both views are built from the same
		// Temp_LeagueMemberData.
		if (MemListOpePopup.activeSelf == true)
		{
			return;
		}
		if (e.Data == true)
		{
			// Rows are cleared and the scroll view returned to its start before rebuilding, so a
			// refresh keeps neither old rows nor an old scroll offset.
			ClearMemberPanel(MemTabGrid);
			m_Mem_ScrollView.GetComponent<UIPanel>().clipOffset = Vector2.zero;
			m_Mem_ScrollView.transform.localPosition = Vector3.zero;
			UpadteMemberPanel();
		}
	}

	void ClearMemberPanel(Transform tabPanel) {
		Transform _fold = null;
		for (int i = 1; i < 6; i++)
		{
			_fold = getChild(tabPanel, string.Format("Tab_{0}/infoPanel/itemGrid", i));
			// Empties the itemGrid of each of the five rank tabs.
			_fold.RemoveAllChildImmediate();
		}
	}

	void UpadteMemberPanel() {
		// In the own league, a player with LeagueRank 0 gets no list, and the rank counters keep
		// their earlier text.
		if (m_Choiced_Leagueid == DataMgr.Instance.LeagueData.SelfLeagueID && DataMgr.Instance.UserData.LeagueRank == 0)
		{
			return;
		}

        // One count per rank, indexed by leagueRank - 1, so ranks must be 1 to 5. For example,
        // members of ranks 5, 1 and 1 give counts 2, 0, 0, 0, 1.
        int[] rank_count = new int[5] { 0, 0, 0, 0, 0 };

		List<league_member_data> temp_league_member = DataMgr.Instance.LeagueData.Temp_LeagueMemberData;
		league_member_data _league_member = null;
		for (int i = 0; i < temp_league_member.Count; i++)
		{
			_league_member = temp_league_member[i];
			GameObject infoItem = Instantiate(MemberItem) as GameObject;
            if (!infoItem) continue;
			// The row is named after the member's userId; Delete_Member_Update finds the row by
			// this name.
			infoItem.name = _league_member.userId.ToString();

			UISprite _spr = getElement<UISprite>(infoItem.transform, "spr_Head");
			_spr.spriteName = FGetTableValue.Get_Player_Avatar_Info((uint)_league_member.iconId, "icon");
			UILabel _label = getElement<UILabel>(infoItem.transform, "lbl_Name");
			_label.text = _league_member.name;
			_label = getElement<UILabel>(infoItem.transform, "lbl_StrNum");
			_label.text = string.Format(I18N.T("alliance_administration_1_1_3"), _league_member.fighting.ToString("###,###"));
			_label = getElement<UILabel>(infoItem.transform, "lbl_Time");
            Show_Player_Leave_Time(_label, _league_member.LeaveTime, _league_member.LoginTime);
			UIButton _btn = getElement<UIButton>(infoItem.transform, "Btn_Oper");

			// spr_head 不绑定 头像界面 的弹出事件

            UIButton TouxiangBtn = getElement<UIButton>(infoItem.transform, "spr_Head");
            // Destroys only the UIButton component on the head sprite, so tapping a head does
            // nothing while the sprite stays visible.
            GameObject.Destroy(TouxiangBtn);

			// 本联盟界面下激活按钮
			if (m_Choiced_Leagueid == DataMgr.Instance.LeagueData.SelfLeagueID)
			{
                string _label_str = I18N.T("alliance_administration_3_1");
                // The union_operation row is the viewer's rank, and the column is lv plus the
                // member's rank; for example, a rank 4 viewer looking at a rank 2 member reads row
                // 4, column lv2. A value of "0" disables the button, as does the viewer's own row.
                string _str = ConfigMgr.Instance.getValue(DataMgr.Instance.UserData.LeagueRank, string.Format("lv{0}", _league_member.leagueRank), "union_operation");
                if (_league_member.userId == DataMgr.Instance.UserData.UserID || _str == "0")
                {
                    setButtonDisable(_btn, _label_str);
                }
                else
                {
                    EventDelegate _event_ = new EventDelegate(this, "BtnEventOperateMember");
                    _event_.parameters[0] = new EventDelegate.Parameter(_league_member);
                    _btn.onClick.Add(_event_);
                    setButtonEnable(_btn, _label_str);
                }
			}
			else
			{
				_btn.gameObject.SetActive(false);
			}

			infoItem.GetComponent<UIDragScrollView>().scrollView = m_Mem_ScrollView;
            // Rows are placed under the tab whose number equals leagueRank.
            UIUsefulTool.SetGridChild(infoItem, getChild(MemTabGrid, string.Format("Tab_{0}/infoPanel/itemGrid", _league_member.leagueRank)), true);

            rank_count[_league_member.leagueRank - 1] += 1;
		}

		string[] _levelStr = null;
		if (m_Choiced_Leagueid == DataMgr.Instance.LeagueData.SelfLeagueID)
		{
			// Rank names come from the shown league. Tab i takes the entry at index i - 1, so
			// LeagueRackName needs at least five entries.
			_levelStr = DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueRackName;
		}
		else
		{
			_levelStr = DataMgr.Instance.LeagueData.TempUserLeague.LeagueRackName;
		}

		Transform _toggle = null;
        for (int i = 1; i < 6; i++)
        {
			_toggle = getChild(MemTabGrid, string.Format("Tab_{0}/Btn_Bg", i));
			UILabel _rank = getElement<UILabel>(_toggle.parent, "lbl_rank");
			_rank.text = _levelStr[i - 1];
			UILabel _num = getElement<UILabel>(_toggle.parent, "lbl_num");
            _num.text = string.Format("{0}{1}", I18N.T("union_72"), rank_count[i - 1]);
            // All tabs are set back to folded after each rebuild.
            _toggle.GetComponent<UIToggle>().value = false;
        }
	}
	#endregion

    /// <summary>
    /// Opens the player info page for a member; null data is ignored.
    /// </summary>
    void checkOtherMember(league_member_data data) {
        if (data != null) {
            UIMgr.Instance.Open(EUIPage.UI_PlayerInfo, data.userId);
        }
    }

	/// <summary>
	/// 查看操作
	/// </summary>
	/// <param name="memInfo"></param>
	void BtnEventOperateMember(league_member_data memInfo) {
		// ResetPopup first hides, disables and unbinds all eight operation buttons, so only what
		// this member's configuration grants appears. Two '|' separated lists are read from
		// union_operation for the viewer's rank. lv<rank> decides which buttons get a handler and
		// are enabled; lv<rank>_show decides which buttons are visible, their captions and their
		// order.
		ResetPopup();
		curSelMemberInfo = memInfo;
		// set Data
		UILabel _label = getElement<UILabel>(MemOperPopup.transform, "temp_BG/PosName");       // 标题
		// For example, a rank 3 member named Ann gives the title R3   Ann.
		_label.text = string.Format("R{0}{1}{2}", memInfo.leagueRank, "   ", memInfo.name);
		/// 设置操作按钮
		int _selfRank = DataMgr.Instance.UserData.LeagueRank;
		string[] _Usual = ConfigMgr.Instance.getValue(_selfRank, string.Format("lv{0}", memInfo.leagueRank), "union_operation").Split('|');		// 基础操作
		string[] _Select = ConfigMgr.Instance.getValue(_selfRank, string.Format("lv{0}_show", memInfo.leagueRank), "union_operation").Split('|');	// UI配置
		for (int i = 0; i < _Usual.Length; i++)
		{
			switch (_Usual[i])
			{
				case "1":
					setButtonClickEvent(MemBtn_Res_Help, this, "Resource_Help");
					setButtonEnable(MemBtn_Res_Help);
					continue;
				case "2":
					setButtonClickEvent(MemBtn_Army_Help, this, "Force_Help");
					setButtonEnable(MemBtn_Army_Help);
					continue;
				case "3":
					setButtonClickEvent(MemBtn_Send_Email, this, "Send_email");
					setButtonEnable(MemBtn_Send_Email);
					continue;
				case "4":
					setButtonClickEvent(MemBtn_Look_Info, this, "Look_info");
					setButtonEnable(MemBtn_Look_Info);
					continue;
				// Code 5 binds nothing. If the show list contains 5, the gift button appears but
				// stays disabled from ResetPopup.
				case "5":

					continue;
				case "6":
					setButtonClickEvent(MemBtn_Up_Rank, this, "Rank_up");
					setButtonEnable(MemBtn_Up_Rank);
					continue;
				case "7":
					setButtonClickEvent(MemBtn_Down_Rank, this, "Rank_Down");
					setButtonEnable(MemBtn_Down_Rank);
					continue;
				case "8":
					setButtonClickEvent(MemBtn_Get_Out, this, "Get_Out");
					setButtonEnable(MemBtn_Get_Out);
					continue;
				// Codes 9 and 10 reuse the Get_Out and Up_Rank buttons with other handlers, and
				// the show list gives them other captions.
				case "9":
					setButtonClickEvent(MemBtn_Get_Out, this, "AccUse");
					setButtonEnable(MemBtn_Get_Out);
					continue;
				case "10":
					setButtonClickEvent(MemBtn_Up_Rank, this, "Transfer");
					setButtonEnable(MemBtn_Up_Rank);
					continue;
			}
		}

		UIButton _btn = null;                       // 按钮
		string _btnLabel = string.Empty;            // 按钮显示 

		for (int i = 0, max = _Select.Length; i < max; i++)
		{
			switch (_Select[i])
			{
				case "1":
					_btn = MemBtn_Res_Help;
					_btnLabel = "union_139";                  //资源
					break;
				case "2":
					_btn = MemBtn_Army_Help;
					_btnLabel = "union_140";                  //兵力
					break;
				case "3":
					_btn = MemBtn_Send_Email;
					_btnLabel = "player_info_21";                 //邮件
					break;
				case "4":
					_btn = MemBtn_Look_Info;
					_btnLabel = "union_operation_1";                   //详情
					break;
				case "5":
					_btn = MemBtn_Give_Gift;
                    _btnLabel = "union_141";					// 赠送 
					break;
				case "6":
					_btn = MemBtn_Up_Rank;
					_btnLabel = "union_operation_2";                 //提升
					break;
				case "7":
					_btn = MemBtn_Down_Rank;
					_btnLabel = "union_operation_3";                 //降级
					break;
				case "8":
					_btn = MemBtn_Get_Out;
					_btnLabel = "union_operation_4";                 //踢出联盟
					break;
				case "9":
					_btn = MemBtn_Get_Out;
					_btnLabel = "alliance_19";                 //假条
					break;
				case "10":
					_btn = MemBtn_Up_Rank;
					_btnLabel = "alliance_administration_10_2";
					break;
			}
			if (_btn)
			{
				_label = getElement<UILabel>(_btn.transform, "Label");
				_label.text = I18N.T(_btnLabel);
				_btn.gameObject.SetActive(true);
				// SetSiblingIndex(i) moves each shown button to its position in the show list, so
				// Reposition lays them out in that order. For example, a show list of 4|3|8 puts
				// details first, mail second and the kick button third.
				_btn.transform.SetSiblingIndex(i);
			}
		}

		MemOperPopup.gameObject.SetActive(true);
		// Reposition runs after the popup is active, so the grid lays out the newly visible
		// buttons.
		getElement<UIGrid>(MemOperPopup.transform, "Grid").Reposition();
	}

	/// <summary>
	/// 收缩联盟列表 Item
	/// </summary>
	/// <param name="go"></param> Tab 按钮 ...ToggleEvent使用
	/// <param name="rank"></param> Tab类型
	private void ToggleEventFoldTab(GameObject go, int rank) {
		// Opening a tab that has rows sets the header widget to 60 plus 100 per row and the
		// background to 100 per row; for example, 3 rows give 360 and 300. A tab with no rows only
		// turns its arrow. Closing sets the header back to 60, hides its info panel and resets
		// both scroll views, because the same handler serves the member panel and the popup list.
		UIToggle _tog = go.GetComponent<UIToggle>();
		if (_tog.value == true)
		{
			go.transform.parent.Find("btn_fold").localRotation = Quaternion.Euler(0, 0, -90);				// 设置折叠按钮朝向
			UIGrid _grid = getElement<UIGrid>(go.transform.parent, "infoPanel/itemGrid");
			int _count = _grid.transform.childCount;
			if (_count > 0)
			{
				go.transform.parent.GetComponent<UIWidget>().height = 60 + (_count * 100);			// 展开父节点
				getElement<UIWidget>(go.transform.parent, "infoPanel/itembg").height = _count * 100;
				getChild(go.transform.parent, "infoPanel").gameObject.SetActive(true);				// 激活相应Tab的 ScroollView
				_grid.Reposition();
			}
		}
		else
		{
			go.transform.parent.GetComponent<UIWidget>().height = 60;										// 关闭父节点
			go.transform.parent.FindChild("btn_fold").localRotation = Quaternion.Euler(0, 0, 0);            // 设置折叠按钮朝向
			getChild(go.transform.parent, "infoPanel").gameObject.SetActive(false);                         // 关闭相应Tab的 ScroollView

			m_MemList_ScrollView.ResetPosition();
			m_Mem_ScrollView.ResetPosition();
		}
	}

	/// <summary>
	/// 复位数据
	/// </summary>
	void ResetPopup() {
		// 禁用按钮
		setButtonDisable(MemBtn_Get_Out);
		setButtonDisable(MemBtn_Up_Rank);
		setButtonDisable(MemBtn_Give_Gift);
		setButtonDisable(MemBtn_Look_Info);
		setButtonDisable(MemBtn_Send_Email);
		setButtonDisable(MemBtn_Army_Help);
		setButtonDisable(MemBtn_Res_Help);
        setButtonDisable(MemBtn_Down_Rank);

		// Handlers are cleared and every button hidden, so BtnEventOperateMember starts from the
		// same empty state for each member. The close button is left untouched.
		MemBtn_Get_Out.onClick.Clear();
		MemBtn_Up_Rank.onClick.Clear();
		MemBtn_Give_Gift.onClick.Clear();
		MemBtn_Look_Info.onClick.Clear();
		MemBtn_Send_Email.onClick.Clear();
		MemBtn_Army_Help.onClick.Clear();
		MemBtn_Res_Help.onClick.Clear();
        MemBtn_Down_Rank.onClick.Clear();

		MemBtn_Get_Out.gameObject.SetActive(false);
		MemBtn_Up_Rank.gameObject.SetActive(false);
		MemBtn_Give_Gift.gameObject.SetActive(false);
		MemBtn_Look_Info.gameObject.SetActive(false);
		MemBtn_Send_Email.gameObject.SetActive(false);
		MemBtn_Army_Help.gameObject.SetActive(false);
		MemBtn_Res_Help.gameObject.SetActive(false);
        MemBtn_Down_Rank.gameObject.SetActive(false);
	}
	#endregion
	#region 成员弹出界面 数据刷新和回调
	GameObject MemOperPopup;
	UIButton MemBtn_Close;						// 关闭
	UIButton MemBtn_Res_Help;					// 资源援助
	UIButton MemBtn_Army_Help;					// 兵力增援
	UIButton MemBtn_Send_Email;					// 发送邮件
	UIButton MemBtn_Look_Info;					// 查看详细
	UIButton MemBtn_Give_Gift;					// 赠送礼物
	UIButton MemBtn_Up_Rank;					// 提升
	UIButton MemBtn_Down_Rank;					// 降级
	UIButton MemBtn_Get_Out;					// 驱除	
	/// <summary>
	/// Set when a member's operation, transfer or reinforce button is pressed. It is read by the
	/// member callbacks and by Delete_Member_Update.
	/// </summary>
	league_member_data curSelMemberInfo;        // 当前选中的联盟成员界面数据

	/// <summary>
	/// 删除角色时候 被动删除
	/// </summary>
	/// <param name="e"></param>
	void Delete_Member_Update(CoreEvent<bool> e) {
        // Removes the row of curSelMemberInfo, found by its rank tab and userId name, then calls
        // the AFoldWidget.De_UpdataItem delegate if one is set. It acts on the member selected
        // last.
        string _Name = string.Format("Tab_{0}/infoPanel/itemGrid/{1}", curSelMemberInfo.leagueRank, curSelMemberInfo.userId);
		DestroyImmediate(getChild(MemTabGrid, _Name).gameObject);
        if (AFoldWidget.De_UpdataItem != null)
        {
            AFoldWidget.De_UpdataItem();
        }
	}
	#endregion

	#region 成员界面回调
	void Get_Out() {
        // The popup closes right after sending. The row itself is removed later by
        // Delete_Member_Update when event 304 arrives.
        NetMgr.Instance.UINetAlliaceMsg.Remove_Leaguer_Request(curSelMemberInfo.userId);
		closePopup();
	}

    void AccUse()
    {
        // Sends the selected member's userId to GetAccInfo; the popup stays open.
        NetMgr.Instance.UINetAlliaceMsg.GetAccInfo(curSelMemberInfo.userId);
    }

    /// <summary>
    /// Passes the whole selected member record to the transfer popup page.
    /// </summary>
    void Transfer() {
        UIMgr.Instance.Open(EUIPage.UI_Alliance_TransferPOP, curSelMemberInfo);
    }

	void Rank_up() {
		if (curSelMemberInfo != null)
		{
            // The member's current rank is sent along with the direction flag.
            NetMgr.Instance.UINetAlliaceMsg.Change_MemberRank_Request(curSelMemberInfo.leagueId, curSelMemberInfo.userId, 0, curSelMemberInfo.leagueRank);		// 0提升 1:是降级
			closePopup();
		}
	}

	void Rank_Down() {
		if (curSelMemberInfo != null)
		{
            NetMgr.Instance.UINetAlliaceMsg.Change_MemberRank_Request(curSelMemberInfo.leagueId, curSelMemberInfo.userId, 1, curSelMemberInfo.leagueRank);      // 0提升 1:是降级
			closePopup();
		}
	}

	void Give_gift() {
	}

	/// <summary>
	/// Look_info and checkOtherMember open the same player info page by userId.
	/// </summary>
	void Look_info() {
		if (curSelMemberInfo != null)
		{
            UIMgr.Instance.Open(EUIPage.UI_PlayerInfo, curSelMemberInfo.userId);
		}
	}

	void Send_email() {
        // Addressed to one member by id and name with MailTarget.Other. Unlike the alliance mail
        // button, this does not hide the page first.
        Email_User_info _userinfo = new Email_User_info(curSelMemberInfo.userId, curSelMemberInfo.name, string.Empty, (int)MailTarget.Other);
        UIMgr.Instance.Open(EUIPage.UI_Email_Write, _userinfo);
	}

	void Force_Help() {
		// Both help operations use the same castle requests as the member list popup, with
		// curSelMemberInfo already set by BtnEventOperateMember.
		OpenAidPopup(curSelMemberInfo);
	}

	void Resource_Help() {
		OpenTransPopup(curSelMemberInfo);
	}

	void closePopup() {
		MemOperPopup.gameObject.SetActive(false);
	}
	#endregion


	#region 统计界面
	/// <summary>
	/// In TestMode a blank UserLeague is shown. Otherwise the shown league is looked up by id in
	/// OtherLeague, and a null or empty list returns without touching the panel.
	/// </summary>
	void Init_Statistics() {
		Log.W("SetLeagueNewbieStatistics.{0}", m_Choiced_Leagueid);
		UserLeague league = null;
		if (GameMgr.Instance.TestMode == true)
		{
			league = new UserLeague();
		}
		else
		{
			List<SimLeagueInfo> othercol = DataMgr.Instance.LeagueData.OtherLeague;
			if (othercol == null || othercol.Count <= 0)
			{
				return;
			}
			for (int i = 0; i < othercol.Count; i++)
			{
				if (othercol[i].LeagueID == m_Choiced_Leagueid)
				{
					league = othercol[i];
					break;
				}
			}
		}
		set_value(league);
	}

	/// <summary>
	/// Same TestMode switch as Init_Statistics. Outside TestMode, a null league leaves the panel
	/// unchanged.
	/// </summary>
	void UpdataLeagueMainStatistics(UserLeague myleague) {
		UserLeague league = null;
		if (GameMgr.Instance.TestMode == true)
		{
			league = new UserLeague();
		}
		else
		{
			league = myleague;
			if (league == null) { return; }
		}
		set_value(league);
	}

	/// <summary>
	/// Only the rows down to Info_GiftLv are filled from league fields; every row from
	/// Info_HolyTime on is set to "-".
	/// </summary>
	void set_value(UserLeague league) {
		Transform _statisticsPanel = getChild("AllMain/Mid/Panels/CountPanel");
		UILabel _label = getElement<UILabel>(_statisticsPanel, "Info_Leader/lbl_Num");     // 盟主名字
		_label.text = league.LeaderName;
		_label = getElement<UILabel>(_statisticsPanel, "Info_AlliaLv/lbl_Num");		        // 联盟等级
		_label.text = league.LeagueLevel.ToString();
		_label = getElement<UILabel>(_statisticsPanel, "Info_Member/lbl_Num");		        // 联盟人数
		_label.text = league.LeagueMebCount.ToString();
		_label = getElement<UILabel>(_statisticsPanel, "Info_Langu/lbl_Num");		        // 联盟语言
		_label.text = league.LeaderIconID.ToString();
		_label = getElement<UILabel>(_statisticsPanel, "Info_StrNum/lbl_Num");		        // 联盟实力
		_label.text = league.LeaguePower.ToString();
		_label = getElement<UILabel>(_statisticsPanel, "Info_GiftLv/lbl_Num");		        // 联盟等级
		_label.text = league.LeagueLevel.ToString();
		_label = getElement<UILabel>(_statisticsPanel, "Info_HolyTime/lbl_Num");		    // 联盟占领时间
		_label.text = "-";
		_label = getElement<UILabel>(_statisticsPanel, "Info_BattSuc/lbl_Num");		        // 战斗胜利
		_label.text = "-";
		_label = getElement<UILabel>(_statisticsPanel, "Info_BattFail/lbl_Num");		    // 战斗失败
		_label.text = "-";
		_label = getElement<UILabel>(_statisticsPanel, "Info_BattPre/lbl_Num");		        // 胜率
		_label.text = "-";
		_label = getElement<UILabel>(_statisticsPanel, "InfoWarSuc/lbl_Num");		        // 城战胜利
		_label.text = "-";
		_label = getElement<UILabel>(_statisticsPanel, "Info_WarFail/lbl_Num");		        // 城战失败
		_label.text = "-";
		_label = getElement<UILabel>(_statisticsPanel, "Info_WarPre/lbl_Num");		        // 胜率
		_label.text = "-";
		_label = getElement<UILabel>(_statisticsPanel, "Info_HelpNum/lbl_Num");		        // 行动次数
		_label.text = "-";
		_label = getElement<UILabel>(_statisticsPanel, "Info_HelpPre/lbl_Num");		        // 成功率
		_label.text = "-";
		_label = getElement<UILabel>(_statisticsPanel, "Info_GiftNum/lbl_Num");		        // 送礼次数
		_label.text = "-";
	}
	#endregion


	#region 调兵界面弹出功能
	/// <summary>
	/// One popup list serves both resource transfer and reinforcement. Its active state lets
	/// OnSetMemberPanel and OnSetMemeberPopup tell which view a member list is meant for.
	/// </summary>
	GameObject MemListOpePopup;										// 弹出成员列表界面
	Transform MemListPopupGrid;										// Tab列表
	UIScrollView m_MemList_ScrollView;
	GameObject MemCityPopup;										// 城池选择界面
	#region 事件(资源援助/驻防援助)
	/// <summary>
	/// 关闭 弹出界面
	/// </summary>
	void CloseMemberPopup() {
		// Hides the popup, empties its five rank grids and folds their info panels, so the next
		// transfer or reinforce list starts empty.
		MemListOpePopup.SetActive(false);							// 关闭

		// 清除 当前面板上的条目
		ClearMemberPanel(MemListPopupGrid);

		for (int i = 1; i < 6; i++)
		{
			getChild(MemListPopupGrid, string.Format("Tab_{0}/infoPanel", i)).gameObject.SetActive(false);
		}
	}

	/// <summary>
	///  刷新联盟成员列表管理界面	
	/// </summary>
	void OnSetMemeberPopup(CoreEvent<int> e) {
		// The int carried by the event is the operation type. Data that arrives while the popup is
		// closed is dropped.
		if (MemListOpePopup.activeSelf == true)
		{
			SetMemberPopup(e.Data);
		}
	}

	/// <summary>
	/// 设置联盟成员管理界面
	/// </summary>
	void SetMemberPopup(int operType) {
        // Builds the same rows as UpadteMemberPanel into the popup grid. Each row's button starts
        // a resource transfer (type 1) or a reinforcement (type 2), and is disabled on the
        // player's own row. Rows are added to the grid's existing contents; CloseMemberPopup is
        // what empties it.
        int[] rank_count = new int[5] { 0, 0, 0, 0, 0 };
		List<league_member_data> temp_league_member = DataMgr.Instance.LeagueData.Temp_LeagueMemberData;       // 获取数据
		league_member_data _league_member = null;
		EventDelegate _event = null;                                                                            // 回调 
		for (int i = 0; i < temp_league_member.Count; i++)
		{
			_league_member = temp_league_member[i];
			GameObject infoItem = Instantiate(MemberItem) as GameObject;			// 成员ITEM
            if (!infoItem) continue;
			infoItem.name = _league_member.userId.ToString();
			UISprite _spr = getElement<UISprite>(infoItem.transform, "spr_Head");
			_spr.spriteName = FGetTableValue.Get_Player_Avatar_Info((uint)_league_member.iconId, "icon");
			UILabel _label = getElement<UILabel>(infoItem.transform, "lbl_Name");
			_label.text = _league_member.name;
			_label = getElement<UILabel>(infoItem.transform, "lbl_StrNum");
			_label.text = string.Format(I18N.T("alliance_administration_1_1_3"), _league_member.fighting.ToString("###,###"));
			_label = getElement<UILabel>(infoItem.transform, "lbl_Time");
            Show_Player_Leave_Time(_label, _league_member.LeaveTime, _league_member.LoginTime);
			UIButton _btn = getElement<UIButton>(infoItem.transform, "Btn_Oper");
			string _btn_label = string.Empty;
			string _function = string.Empty;
            if(operType == 1)      // 资源转移
			{
				_btn_label = I18N.T("btn_world_8");
				_function = "BtnEventLeagueTrans";
			}
            else if(operType == 2)        //兵力调动
			{
				_btn_label = I18N.T("btn_world_7");
				_function = "BtnEventLeagueReinforce";
			}
			// ***********************资源、兵力调动界面按钮回调 设置 **************************
			if (_league_member.userId == DataMgr.Instance.UserData.UserID)
			{
				setButtonDisable(_btn, _btn_label);
			}
			else
			{
				_event = new EventDelegate(this, _function);
				_event.parameters[0] = new EventDelegate.Parameter(_league_member);
				_btn.onClick.Add(_event);
				setButtonEnable(_btn, _btn_label);
			}

			infoItem.GetComponent<UIDragScrollView>().scrollView = m_MemList_ScrollView;
            UIUsefulTool.SetGridChild(infoItem, getChild(MemListPopupGrid, string.Format("Tab_{0}/infoPanel/itemGrid", _league_member.leagueRank)), true);

            rank_count[_league_member.leagueRank - 1] += 1;
		}

		string[] _levelStr = null;
		if (m_Choiced_Leagueid == DataMgr.Instance.LeagueData.SelfLeagueID)
		{
			_levelStr = DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueRackName;
		}
		else
		{
			_levelStr = DataMgr.Instance.LeagueData.TempUserLeague.LeagueRackName;
		}

		Transform _toggle = null;
        for (int i = 1; i < 6; i++)
        {
			_toggle = getChild(MemListPopupGrid, string.Format("Tab_{0}/Btn_Bg", i));
			UILabel _rank = getElement<UILabel>(_toggle.parent, "lbl_rank");
			_rank.text = _levelStr[i - 1];
			UILabel _num = getElement<UILabel>(_toggle.parent, "lbl_num");
            _num.text = string.Format("{0}{1}", I18N.T("union_72"), rank_count[i - 1]);
            _toggle.GetComponent<UIToggle>().value = false;
		}
	}
	#endregion
	#endregion

	#region 地图选点(点击选择城池弹出)
	/// <summary>
	/// Fetched again from the panel being filled before each use, so they point at the panel
	/// written last.
	/// </summary>
	UILabel languageLable;
	UISprite languageFlg;

	/// <summary>
	/// The member is stored first, because BtnEventOpenTransPanel later reads curSelMemberInfo for
	/// the user id and name.
	/// </summary>
	void BtnEventLeagueTrans(league_member_data mInfo) {
		curSelMemberInfo = mInfo;
		OpenTransPopup(mInfo);
	}

	void BtnEventLeagueReinforce(league_member_data mInfo) {
		curSelMemberInfo = mInfo;
		OpenAidPopup(mInfo);
	}

	/// <summary>
	/// Sets the picker title and text, disables the move button and requests the member's castles
	/// with type 2. The picker itself is shown by SetTransPopup once OnSetTransPopup receives a
	/// castle list.
	/// </summary>
	void OpenTransPopup(league_member_data mInfo) {
		UILabel _label = getElement<UILabel>(MemCityPopup.transform, "temp_BG/PosName");
		_label.text = string.Format("{0}{1}", I18N.T("union_124"), mInfo.name);
		_label = getElement<UILabel>(MemCityPopup.transform, "lbl_Content");
		_label.text = I18N.T("union_125");
		setButtonDisable(getElement<UIButton>(MemCityPopup.transform, "Btn_move"), I18N.T("btn_world_8"));
		NetMgr.Instance.UINetCastleMsg.Send_GetCastleInfo_Request(mInfo.userId, 2);		// 取资源
	}

    //获得城池  援助 兵力
	void OpenAidPopup(league_member_data mInfo) {
		// Same as OpenTransPopup but requests with type 3, and the picker is shown by SetAidPopup
		// once OnSetAidPopup receives a list.
		UILabel _label = getElement<UILabel>(MemCityPopup.transform, "temp_BG/PosName");
		_label.text = string.Format("{0}{1}", I18N.T("union_126"), mInfo.name);
		_label = getElement<UILabel>(MemCityPopup.transform, "lbl_Content");
		_label.text = I18N.T("union_127");
		setButtonDisable(getElement<UIButton>(MemCityPopup.transform, "Btn_move"), I18N.T("btn_world_7"));
		NetMgr.Instance.UINetCastleMsg.Send_GetCastleInfo_Request(mInfo.userId, 3);		// 取兵力
	}

    // 刷新资源转移  选择城池界面信息 信息接受接口
	List<UserCastleInfo> TempUserCasetle;
	/// <summary>
	/// A null list is ignored. Otherwise the list object is kept in TempUserCasetle for the picker
	/// and for CityToggleChangeEvent.
	/// </summary>
	void OnSetTransPopup(CoreEvent<List<UserCastleInfo>> e) {
		if (e.Data != null)
		{
			TempUserCasetle = e.Data;
			SetTransPopup();
		}
	}

    // 发起资源转移请求 资源转移
	void SetTransPopup() {
        // A member with one castle skips the picker and goes straight to BtnEventOpenTransPanel
        // with that castle, whatever its state.
        UserCastleInfo _castleInfo = null;
        // 只有一个城池 直接转移 不需要显示界面
        if (TempUserCasetle.Count == 1)
        {
            curSelCityInfo = TempUserCasetle[0];
            BtnEventOpenTransPanel();
        }
        else
        {
            MemCityPopup.SetActive(true);                           // 打开操作界面                     

            // _maxCityIndex starts at Count and ends as the index of the first castle that is not
            // Dead, because once it is set to i no later index passes the >= test. For example,
            // states Dead, alive, alive give 1, so City1 is preselected. If all are Dead it stays
            // at Count, and the move button stays disabled.
            int _maxCityIndex = TempUserCasetle.Count;
            for (int i = 0; i < TempUserCasetle.Count; i++)
            {
                _castleInfo = TempUserCasetle[i];

                UILabel _label = getElement<UILabel>(MemCityPopup.transform, string.Format("Citys/City{0}/lbl_CityLv", i));
                _label.text = string.Format("Lv.{0}", _castleInfo.Level);

                _label = getElement<UILabel>(MemCityPopup.transform, string.Format("Citys/City{0}/lbl_CityName", i));
              	_label.text = _castleInfo.Name;

                UISprite _spr = getElement<UISprite>(MemCityPopup.transform, string.Format("Citys/City{0}/spr_CityPic", i));
                _spr.spriteName = ConfigMgr.Instance.getValue(_castleInfo.Level, "icon", "city_level");

                _spr = getElement<UISprite>(MemCityPopup.transform, string.Format("Citys/City{0}/spr_CityPic", i));
                _spr.spriteName = ConfigMgr.Instance.getValue(_castleInfo.Level, "icon", "city_level");
                if (_castleInfo.State != CastleState.Dead && _maxCityIndex >= i)
                {
                    _maxCityIndex = i;
                }
                // A Dead castle's slot loses its collider and turns black, so it cannot be chosen.
                if (_castleInfo.State == CastleState.Dead)
                {
                    _spr.transform.parent.GetComponent<BoxCollider>().enabled = false;
                    _spr.color = Color.black;
                }
                else
                {
                    _spr.transform.parent.GetComponent<BoxCollider>().enabled = true;
                    _spr.color = Color.white;
                }


                getChild(MemCityPopup.transform, string.Format("Citys/City{0}", i)).gameObject.SetActive(true);                         // 激活
            }



            // 设置识别按钮
            if (_maxCityIndex < TempUserCasetle.Count)
            {
                UIToggle _tog = getElement<UIToggle>(MemCityPopup.transform, string.Format("Citys/City{0}", _maxCityIndex));
                _tog.value = true;        // 选中
                setButtonClickEvent(getElement<UIButton>(MemCityPopup.transform, "Btn_move"), this, "BtnEventOpenTransPanel");
                setButtonEnable(getElement<UIButton>(MemCityPopup.transform, "Btn_move"));
            }
            else
            {
                setButtonDisable(getElement<UIButton>(MemCityPopup.transform, "Btn_move"));
            }
        }
	}

    // 发起驻防请求 兵力援助 数据接受  接口	
	void OnSetAidPopup(CoreEvent<List<UserCastleInfo>> e) {
		if (e.Data != null)
		{
			TempUserCasetle = e.Data;
			SetAidPopup();
		}
	}

    // 兵力援助 发起兵力调动
	void SetAidPopup() {
        // Uses the same single-castle shortcut as SetTransPopup. With several castles, a slot is
        // usable only when embassy_State is 1 and the castle is not Dead. The first usable slot is
        // preselected and enables the move button, unusable slots are blackened with their
        // collider off, and each later usable slot enables the button again. For example, embassy
        // states 0, 1, 1 leave City0 black, preselect City1 and keep City2 choosable.
        UserCastleInfo _castleInfo = null;
        if (TempUserCasetle.Count == 1)
        {
            curSelCityInfo = TempUserCasetle[0];
            BtnEventOpenAidPanel();
        }
        else {
            MemCityPopup.SetActive(true);                           // 打开操作界面 
            bool _hasChoiced = false;               // 选择 城池记录
            for (int i = 0; i < TempUserCasetle.Count; i++)
            {
                _castleInfo = TempUserCasetle[i];

                UILabel _label = getElement<UILabel>(MemCityPopup.transform, string.Format("Citys/City{0}/lbl_CityLv", i));
                _label.text = string.Format("Lv.{0}", _castleInfo.Level);

                _label = getElement<UILabel>(MemCityPopup.transform, string.Format("Citys/City{0}/lbl_CityName", i));
                _label.text = _castleInfo.Name;

                UISprite _spr = getElement<UISprite>(MemCityPopup.transform, string.Format("Citys/City{0}/spr_CityPic", i));
                _spr.spriteName = ConfigMgr.Instance.getValue(_castleInfo.Level, "icon", "city_level");
                getChild(MemCityPopup.transform, string.Format("Citys/City{0}", i)).gameObject.SetActive(true);
                // A slot greyed out for an earlier member is made choosable again before it is judged.
                _spr.parent.transform.GetComponent<BoxCollider>().enabled = true;
                _spr.color = Color.white;

                if (_hasChoiced == false)
                {
                    /// ******************* 区分     城池是否可用
                    if (TempUserCasetle[i].embassy_State == 1 && TempUserCasetle[i].State != CastleState.Dead)
                    {                             // 旗帜存在
                        _hasChoiced = true;
                        UIToggle _tog = getElement<UIToggle>(MemCityPopup.transform, string.Format("Citys/City{0}", i));
                        _tog.value = true;        // 选中
                        setButtonClickEvent(getElement<UIButton>(MemCityPopup.transform, "Btn_move"), this, "BtnEventOpenAidPanel");
                        setButtonEnable(getElement<UIButton>(MemCityPopup.transform, "Btn_move"));
                    }
                    else
                    {
                        _spr.parent.transform.GetComponent<BoxCollider>().enabled = false;
                        _spr.color = Color.black;
                    }
                }
                else
                {
                    // The move button is bound again for each later castle, to the same aid
                    // handler set at the pre-selected one.
                    setButtonClickEvent(getElement<UIButton>(MemCityPopup.transform, "Btn_move"), this, "BtnEventOpenAidPanel");
                    if (TempUserCasetle[i].embassy_State == 1 && TempUserCasetle[i].State != CastleState.Dead)
                    {                             // 旗帜存在
                        setButtonEnable(getElement<UIButton>(MemCityPopup.transform, "Btn_move"));
                    }
                    else
                    {
                        _spr.parent.transform.GetComponent<BoxCollider>().enabled = false;
                        _spr.color = Color.black;
                    }
                }
            }
        }
	}

	/// <summary>
	/// Hides the three city slots as well as the popup, so a later list with fewer castles shows
	/// only its own slots.
	/// </summary>
	void CloseTarnsPopup() {
		Transform _city = null;
		for (int i = 0; i < 3; i++)
		{
			_city = getChild(MemCityPopup.transform, string.Format("Citys/City{0}", i));
			_city.gameObject.SetActive(false);
		}
		MemCityPopup.SetActive(false);
	}


    // 获取选中城池信息
	UserCastleInfo curSelCityInfo = null;
	void CityToggleChangeEvent(GameObject obj) {
		UIToggle _tog = obj.GetComponent<UIToggle>();
		if (_tog.value == true && TempUserCasetle != null)
		{
			// The slot index is read from the object name after its first four characters; for
			// example, City2 gives 2. The toggles must keep that naming.
			int index = int.Parse(obj.name.Substring(4));
			// An index beyond the received list is logged and ignored, and curSelCityInfo stays
			// unchanged.
			if (index <= TempUserCasetle.Count - 1)
			{
				curSelCityInfo = TempUserCasetle[index];
				// 计算驻守的位置
				UILabel _label = getElement<UILabel>(MemCityPopup.transform, "Info/lbl_Pos");
				_label.text = string.Format("{0}{1}", I18N.T("move_3"), UIUsefulTool.FormatKXYPos(curSelCityInfo.KingID,curSelCityInfo.PosX,curSelCityInfo.PosY));
				// 计算传送距离
				UserCastleInfo _currCity = DataMgr.Instance.GetCurCastleInfo();
				// The distance is taken between the land positions of the player's current castle
				// and the chosen castle, then converted by UIUsefulTool.GetKilometreBetweenPos.
				Vector3 startPos = KindomSceneMgr.Instance.GetLandPositionByXY(_currCity.PosX, _currCity.PosY);
				Vector3 endPos = KindomSceneMgr.Instance.GetLandPositionByXY(curSelCityInfo.PosX, curSelCityInfo.PosY);
				_label = getElement<UILabel>(MemCityPopup.transform, "Info/lbl_Gain");
				_label.text = string.Format(I18N.T("world_info_11"), UIUsefulTool.GetKilometreBetweenPos(startPos, endPos));
			}
			else
			{
				Log.E("城池序号有误！ Index:{0}", index);
			}
		}
	}

	void BtnEventOpenTransPanel() {
		if (curSelCityInfo != null)
		{
			MemCityPopup.SetActive(false);
			// Does nothing while no castle is selected. Otherwise it closes the picker and sends
			// the trade pre-request with the selected member and the castle's GUID.
			NetMgr.Instance.UINetKingdomMap.Send_Trade_Res_Pre_request(curSelMemberInfo.userId, curSelCityInfo.GUID, curSelMemberInfo.name, 0, ResourceType.ResourceAlliance);
		}
	}

    // 点击战力援助  这里发送确认令后 就 可以 进行 调动处理了
	void BtnEventOpenAidPanel() {
		if (curSelCityInfo != null)
		{
			MemCityPopup.SetActive(false);
            // Like BtnEventOpenTransPanel, it acts only with a selected castle, and sends that
            // castle's GUID for the aid check.
            NetMgr.Instance.UINetCastleMsg.Check_Aid_Army_Request(curSelCityInfo.GUID);
		}
	}
	#endregion

    #region 开启 关闭 界面
    /// <summary>
    /// true shows the UI_AllianceNew page and false hides it.
    /// </summary>
    void Show_Hide_Page(bool _isShow) {
        if (_isShow)
        {
            UIMgr.Instance.Show(EUIPage.UI_AllianceNew);
        }
        else {
            UIMgr.Instance.Hide(EUIPage.UI_AllianceNew);
        }
    }

    // 显示 玩家多久未登录
    void Show_Player_Leave_Time(UILabel _label, int _Time, int LoginTime)
    {
        // 不是本联盟 不需要显示
        if (DataMgr.Instance.UserData.LeagueID != m_Choiced_Leagueid)
        {
            // Members of another league get an empty time label.
            _label.text = string.Empty;
            return;
        }


        // 显示本联盟 未登录时间
        if (_Time == 0 || LoginTime - _Time > 0)
        {
            // A zero LeaveTime, or a login later than the last leave, counts as online. This case
            // and the online fallback below use one colour code in NGUI's [RRGGBB]...[-] markup;
            // the away texts use the other.
            _label.text = string.Format("[{0}]({1})[-]", "008F01", I18N.T("union_operation_8"));
            return;
        }
        // Seconds since LeaveTime by server time, split into whole minutes, hours and days. For
        // example, 7500 seconds give 125 minutes, 2 hours and 0 days, so the hour text shows 2. 40
        // days are shown as 30. Anything below 2 minutes, including exactly 1 minute, falls to the
        // online text.
        int _time = (int)((long)NetMgr.Instance.ServerTime - _Time);
        int _min = _time / 60;
        int _hour = _min / 60;
        int _day = _hour / 24;
        string _text = string.Empty;
        if (_day >= 30)
        {
            _text = string.Format(I18N.T("union_operation_7"), 30);
            _label.text = string.Format("[{0}]({1})[-]", "5b5955", _text);
        }
        else if (_day > 0)
        {
            _text = string.Format(I18N.T("union_operation_7"), _day);
            _label.text = string.Format("[{0}]({1})[-]", "5b5955", _text);
        }
        else if (_hour > 0)
        {
            _text = string.Format(I18N.T("union_operation_6"), _hour);
            _label.text = string.Format("[{0}]({1})[-]","5b5955", _text);
        }
        else if (_min > 1)
        {
            _text = string.Format(I18N.T("union_operation_5"), _min);
            _label.text = string.Format("[{0}]({1})[-]", "5b5955", _text);
        }
        else
        {
            _label.text = string.Format("[{0}]({1})[-]", "008F01", I18N.T("union_operation_8"));
        }
    }
    #endregion 
    #endregion
}
