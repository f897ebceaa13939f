/*
 * Drives a search screen with a player tab and an alliance tab. Open loads the SearchUI asset, and
 * fillContent calls InitPage, which binds widgets, localizes labels and wires the click and input
 * handlers. The search button resets CommonMgr's paging state for the current tab and sends a
 * request from index 0. Whenever EventSysteam.SearchInfo is raised, SearchInfoFunc appends
 * CommonMgr's latest results to a local list and feeds a small pool of rows recycled by a
 * UIWrapContent. When the wrap content shows the row just before the next page index, it adds a
 * loading row and requests the next page with the saved query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using proto;
using UnityEngine;

public class UISearch : UIBase{
    /*** Top start ***/
    UIButton Btn_return;
    UIInput SearchInput;
    UIButton SearchButton;

    UIToggle Tab_a;
    UIToggle Tab_b;

    GameObject Tab_Player;
    GameObject Tab_Alliance;

    UIGrid Tab_Player_grid;
    UIGrid Tab_Alliance_grid;

    SearchUIItem PlayerItem;
    SearchUIItem AllianceItem;

    LeagueFlag_Item m_flag_icon;

    /*** Top end ***/

    /*** Loading start ***/
    GameObject LoadingUI;
    /*** Loading end ***/

    int CurTab = 1;
    UIPanel panel_left;
    UIPanel panel_right;
    GameObject Tab_a_Drag;
    GameObject Tab_b_Drag;

    UIWrapContent m_UIWrap_tab_1;
    UIWrapContent m_UIWrap_tab_2;
    /// <summary>
    /// Query captured when the search button is pressed; paging requests reuse it, so text typed
    /// into the input afterwards does not change which query later pages belong to.
    /// </summary>
    string saveStr = string.Empty;


    UILabel _tip;
    UILabel TopTitle;

    UILabel Tab_Left;
    UILabel Tab_Left_en;
    UILabel Tab_right;
    UILabel Tab_right_en;
    UILabel search_Lable;
    UILabel Loading;
    
    /// <summary>
    /// Passed to AssetsMgr with the "ui.ab" bundle in Open.
    /// </summary>
    readonly string UIAssetName  = "SearchUI";
    /// <summary>
    /// Returns early when IsMax() is false; otherwise it behaves like the return button.
    /// </summary>
    public override void ClickReturnBack()
    {
        if (!this.IsMax())
            return;

        Btn_returnFunc(null);
    }
    /// <summary>
    /// The base Open runs before the asset request, and onLoadRes is passed as the callback for the
    /// loaded asset.
    /// </summary>
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }
    /// <summary>
    /// Paired with removeEventListener; both must use the same handler so the subscription is
    /// actually removed.
    /// </summary>
    protected override void addEventListener(){
        EventSysteam.SearchInfo += SearchInfoFunc;
    }

    protected override void fillContent(){
        InitPage();
    }
 
    protected override void removeEventListener(){

        EventSysteam.SearchInfo -= SearchInfoFunc;
    }

    /// <summary>
    /// Only drops widget references; the accumulated result lists and cloned rows are not touched
    /// here.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();

        TopTitle = null;

        Btn_return = null;
        SearchInput = null;
        SearchButton = null;

        Tab_a = null;
        Tab_b = null;

        Tab_Player = null;
        Tab_Alliance = null;

        Tab_Player_grid = null;
        Tab_Alliance_grid = null;

        PlayerItem = null;
        AllianceItem= null;

        TopTitle = null;

        Tab_Left = null;
        Tab_Left_en = null;
        Tab_right = null;
        Tab_right_en = null;
        search_Lable = null;
        Loading = null;

        m_flag_icon = null;

        LoadingUI = null;

        panel_left = null;
        panel_right = null;

        Tab_a_Drag = null;
        Tab_b_Drag = null;

        m_UIWrap_tab_1 = null;
        m_UIWrap_tab_2 = null;

        
    }

    /// <summary>
    /// Closes this page and also calls DataMgr's CloseSpacePage, which the tab handlers call as
    /// well.
    /// </summary>
    void Btn_returnFunc(GameObject ob){

        Close();
        DataMgr.Instance.CloseSpacePage();
    }


    /// <summary>
    /// Looks up every widget by its hierarchy path, so renaming a node in the SearchUI prefab
    /// breaks the matching lookup. The wrap content and the grid for each tab come from the same
    /// Grid node.
    /// </summary>
    void InitPage()
    {
        Tab_a_Drag = getChild("Tab_1/Darg_panel/Drag").gameObject;
        Tab_b_Drag = getChild("Tab_2/Darg_panel/Drag").gameObject;
        // Only the alliance tab's drag area gets a drag handler.
        UIEventListener.Get(Tab_b_Drag).onDrag += OnDrag;

        m_UIWrap_tab_1 = this.getElement<UIWrapContent>("Tab_1/Darg_panel/Panel/Grid");
        m_UIWrap_tab_2 = this.getElement<UIWrapContent>("Tab_2/Darg_panel/Panel/Grid");

        _tip = this.getElement<UILabel>("Search_Top/tip");


        TopTitle = this.getElement<UILabel>("Top/TopBg/Label");

        Tab_Left = this.getElement<UILabel>("Top_Group/Btn_all/Btn_1/Lbl_1");
        Tab_Left_en = this.getElement<UILabel>("Top_Group/Btn_all/Btn_1/Sprite/Lbl_1");
        Tab_right = this.getElement<UILabel>("Top_Group/Btn_all/Btn_2/Lbl_2");
        Tab_right_en = this.getElement<UILabel>("Top_Group/Btn_all/Btn_2/Sprite/Lbl_2");
        search_Lable = this.getElement<UILabel>("Search_Top/Icon_Box/Lbl_name");
        Loading = this.getElement<UILabel>("loading/lable");
        TopTitle.text = I18N.T("alliance_2_1");
        Tab_Left.text = I18N.T("union_129");
        Tab_Left_en.text = I18N.T("union_129");
        Tab_right.text = I18N.T("union_130");
        Tab_right_en.text = I18N.T("union_130");
        search_Lable.text= I18N.T("union_info_1");
        Loading.text= I18N.T("lookup_1");

        Btn_return = this.getElement < UIButton>("Top/Btn_Return");
        SearchInput = this.getElement<UIInput>("Search_Top/Icon_Box");
        SearchButton = this.getElement < UIButton>("Search_Top/Btn_search");

        Tab_a = this.getElement < UIToggle>("Top_Group/Btn_all/Btn_1");
        Tab_b = this.getElement < UIToggle>("Top_Group/Btn_all/Btn_2");

        //Players，get grid
        Tab_Player_grid = this.getElement < UIGrid>("Tab_1/Darg_panel/Panel/Grid");
        Tab_Alliance_grid = this.getElement < UIGrid>("Tab_2/Darg_panel/Panel/Grid");

        Tab_Player = getChild("Tab_1").gameObject;
        Tab_Alliance = getChild("Tab_2").gameObject;

        UIEventListener.Get(Tab_a.gameObject).onClick     = Tab_aFunc;
        UIEventListener.Get(Tab_b.gameObject).onClick     = Tab_bFunc;

        LoadingUI = getChild("loading").gameObject;
        // Kept hidden as a template; addLoadingUI clones it under the active grid.
        LoadingUI.SetActive(false);

        // The templates get a SearchUIItem here, and Instantiate copies it into each clone, which
        // ShowPlayerInfo and ShowLeagueInfo read with GetComponent.
        PlayerItem  = getChild("PlayItem").gameObject.AddComponent<SearchUIItem>();

        AllianceItem = getChild("AllicItem").gameObject.AddComponent<SearchUIItem>();

        panel_left = this.getElement<UIPanel>("Tab_1/Darg_panel/Panel");
        panel_right = this.getElement<UIPanel>("Tab_2/Darg_panel/Panel");

        var Lable = this.getElement<UILabel>(PlayerItem.transform, "Btn_view/Label");
        Lable.text = I18N.T("29");

        Lable = this.getElement<UILabel>(AllianceItem.transform, "Btn_view/Label");
        Lable.text = I18N.T("29");

        UIEventListener.Get(SearchButton.gameObject).onClick  = SearchButtonFunc;
        UIEventListener.Get(Btn_return.gameObject).onClick    = Btn_returnFunc;
        // Runs SearchFunc on every edit, so the button state follows the current text.
        SearchInput.onChange.Add(new EventDelegate(SearchFunc));
        _tip.text = I18N.T("lookup_2");
    }


    /// <summary>
    /// Enables searching only for queries of at least 3 UTF-8 bytes. For example, "ab" (2 bytes)
    /// disables the button, while "abc" or a single three-byte character enables it.
    /// </summary>
    void SearchFunc() 
    {

        int len = System.Text.Encoding.UTF8.GetBytes(SearchInput.value).Length;     
        if (len < 3)
        {
            SearchButton.isEnabled = false;
        }
        else
        {
            SearchButton.isEnabled = true;
        }

    }

    /// <summary>
    /// Switches to the player tab. The tip stays visible only when no player results have been
    /// accumulated.
    /// </summary>
    void Tab_aFunc(GameObject ob){
        CurTab = 1;

        DataMgr.Instance.CloseSpacePage();

        _tip.gameObject.SetActive(true);

        if (SearchPlayerInfoGroup.Count > 0)
        {
            _tip.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Same as Tab_aFunc, but for the alliance tab and its results.
    /// </summary>
    void Tab_bFunc(GameObject ob){
        CurTab = 2;

        DataMgr.Instance.CloseSpacePage();

        _tip.gameObject.SetActive(true);

        if (SearchLeagueInfoGroup.Count > 0)
        {
            _tip.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Marks the next response as the first page of a new search, so SearchInfoFunc destroys the
    /// old rows before appending.
    /// </summary>
    bool IsSearchButtonSend = false;

    /// <summary>
    /// Resets only the current tab's paging flags and local results. The request uses start index 0
    /// and the raw input value, which is also saved for later pages.
    /// </summary>
    void SearchButtonFunc(GameObject ob)
    {

        if (CurTab == 1)
        {
            CommonMgr.Instance.IsLast_player = false;
            CommonMgr.Instance.Next_playerIndex = 0;
        }
        if (CurTab == 2)
        {
            CommonMgr.Instance.IsLast_Allice = false;
            CommonMgr.Instance.Next_AlliceIndex = 0;
        }
        saveStr = SearchInput.value;
        IsSearchButtonSend = true;
        if (CurTab == 2)
        {
            SearchLeagueInfoGroup.Clear();
        }

        if (CurTab == 1)
        {
            SearchPlayerInfoGroup.Clear();
        }
        CommonMgr.Instance.c2s_search_player_or_league_requestEx(CurTab, SearchInput.value, 0,true);

    }


    /// <summary>
    /// Results accumulated across pages for each tab; the wrap content's row index points directly
    /// into these lists.
    /// </summary>
    List<proto.new_message.SearchPlayerInfo> SearchPlayerInfoGroup = new List<proto.new_message.SearchPlayerInfo>();
    List<proto.new_message.SearchLeagueInfo> SearchLeagueInfoGroup = new List<proto.new_message.SearchLeagueInfo>();

    /// <summary>
    /// Runs for every search response, including pages requested by scrolling, so it first removes
    /// any loading row.
    /// </summary>
    void SearchInfoFunc()
    {
        DestroyLoadingUI();


        // Shows the tip when either tab has no results. The branch for the current tab then hides
        // it again if this response brought new rows.
        if (SearchPlayerInfoGroup.Count <= 0 || SearchLeagueInfoGroup.Count <= 0)
        {
            _tip.gameObject.SetActive(true);
        }
        else
        {
            _tip.gameObject.SetActive(false);
        }
        if (CurTab == 1)
        {
            if (IsSearchButtonSend)
            {
                IsSearchButtonSend = false;
                // Emptying the row pool makes CreatPlayerEle rebuild it and rebind the wrap
                // content for the new search.
                for (int i = 0; i < PlayerItemGroup.Count; i++)
                {
                    GameObject.DestroyImmediate(PlayerItemGroup[i]);
                }
                PlayerItemGroup.Clear();
            }

            if (CommonMgr.Instance.SearchPlayerInfoGroup.Count > 0)
            {
                _tip.gameObject.SetActive(false);
                // Appends rather than replaces, so each page extends the list the rows index into.
                SearchPlayerInfoGroup.AddRange(CommonMgr.Instance.SearchPlayerInfoGroup);
                CreatPlayerEle();
            }
        }


        if (CurTab == 2)
        {
            if (IsSearchButtonSend)
            {
                IsSearchButtonSend = false;
                for (int i = 0; i < LeagueItemGroup.Count; i++)
                {
                    GameObject.DestroyImmediate(LeagueItemGroup[i]);
                }
                LeagueItemGroup.Clear();
            }

            if (CommonMgr.Instance.SearchLeagueInfoGroup.Count > 0)
            {
                _tip.gameObject.SetActive(false);
                SearchLeagueInfoGroup.AddRange(CommonMgr.Instance.SearchLeagueInfoGroup);
                CreatLeagueEle();
            }
        }

    }

    List<GameObject> PlayerItemGroup = new List<GameObject>();
    /// <summary>
    /// Builds a pool of at most 9 rows, and only when the pool is empty. Later pages only raise
    /// maxIndex. For example, a first page of 20 gives 9 rows and maxIndex 20; a second page of 20
    /// leaves the rows alone and sets maxIndex to 40.
    /// </summary>
    private void CreatPlayerEle()
    {
        if (PlayerItemGroup.Count <= 0)
        {

            int count = SearchPlayerInfoGroup.Count <= 9 ? SearchPlayerInfoGroup.Count : 9;
            for (var i = 0; i < count; i++)
            {
                GameObject m_item = GameObject.Instantiate(PlayerItem.gameObject) as GameObject;
                m_item.transform.parent = Tab_Player_grid.gameObject.transform;
                m_item.transform.localPosition = Vector3.zero;
                m_item.transform.localScale = Vector3.one;

                PlayerItemGroup.Add(m_item);
                ShowPlayerInfo(m_item, i);
            }

            Tab_Player_grid.Reposition();

            // Refills a recycled row from the accumulated list. Reaching index Next_playerIndex -
            // 1 triggers the next page unless IsLast_player is set.
            m_UIWrap_tab_1.onInitializeItem = (go, index, realIndex) =>
            {
                ShowPlayerInfo(go, index);
                if (index == CommonMgr.Instance.Next_playerIndex - 1)
                {
                    if (CommonMgr.Instance.IsLast_player)
                        return;
                    addLoadingUI();

                    // The request is deferred through TimerMgr and reuses saveStr and the current
                    // Next_playerIndex.
                    TimerMgr.Instance.AddTimer(() =>
                    {
                        CommonMgr.Instance.c2s_search_player_or_league_requestEx(CurTab, saveStr, CommonMgr.Instance.Next_playerIndex,true);
                        return false;
                    }, 1f, 0, 0);
                }
                  
            };
            // Called after onInitializeItem is assigned, so the handler above is already in place
            // for the rows it lays out.
            m_UIWrap_tab_1.ReStart();
        }

        // Limits scrolling to the rows that have data.
        m_UIWrap_tab_1.maxIndex = SearchPlayerInfoGroup.Count;

    }

    /// <summary>
    /// Child widgets are bound again on every call because the same row object shows different
    /// entries as it is recycled.
    /// </summary>
    void ShowPlayerInfo(GameObject m_item, int index)
    {
        var item_playerInfo = m_item.GetComponent<SearchUIItem>();
        item_playerInfo.Icon = m_item.transform.Find("Icon_picture").gameObject;
        item_playerInfo.IconLv = m_item.transform.Find("Icon_picture/Lbl_level").gameObject.GetComponent<UILabel>();
        item_playerInfo.Info_a = m_item.transform.Find("Lbl_name").gameObject.GetComponent<UILabel>();
        item_playerInfo.Info_b = m_item.transform.Find("Lbl_alliance").gameObject.GetComponent<UILabel>();
        item_playerInfo.Info_c = m_item.transform.Find("Icon_Combat/lbl_num").gameObject.GetComponent<UILabel>();
        item_playerInfo.markIcon = m_item.transform.Find("Icon_Combat").gameObject.GetComponent<UISprite>();
        item_playerInfo.Button = m_item.transform.Find("Btn_view").gameObject.GetComponent<UIButton>();

        ulong pid = SearchPlayerInfoGroup[index].player_id;
        m_item.name = pid.ToString();
        // Assigning with = replaces the earlier handler, so a recycled row opens the player it now
        // shows, not the one it showed before.
        UIEventListener.Get(item_playerInfo.Button.gameObject).onClick = (go) =>
        {
            UIMgr.Instance.Open(EUIPage.UI_PlayerInfo, pid);
        };
        item_playerInfo.ButtonLable = m_item.transform.Find("Btn_view/Label").gameObject.GetComponent<UILabel>();
        var temp = SearchPlayerInfoGroup[index];
        item_playerInfo.Inst();
        string Info_a = string.Empty;
        string Info_b = string.Empty;
        string Info_c = string.Empty;

        // A player without a league shows the plain name and a localized no-alliance text. With
        // one, the name is prefixed by the tag, e.g. tag "ABC" and name "Bob" give "(ABC)Bob".
        if (temp.league_name == string.Empty)
        {
            Info_a = temp.player_name;
            Info_b = string.Format("{0}{1}{2}",I18N.T("union_144"),":",I18N.T("player_guide_10"));
           
        }
        else {
            Info_a = "(" + temp.league_tag + ")" + temp.player_name;
            Info_b = I18N.T("union_144") + ":" + temp.league_name;
        }

        int num = temp.player_power;
        Info_c = num.ToString();

        item_playerInfo.SetInfoShow(Info_a, Info_b, Info_c);

         // The avatar sprite name is looked up in a table by the player's icon id.
         item_playerInfo.Icon.GetComponent<UISprite>().spriteName = FGetTableValue.Get_Player_Avatar_Info((uint)temp.player_icon, "icon");

         item_playerInfo.IconLv.text = temp.player_level.ToString();
    }

    List<GameObject> LeagueItemGroup = new List<GameObject>();
    /// <summary>
    /// Mirrors CreatPlayerEle for alliances: the same 9-row cap, a build only when the pool is
    /// empty, and paging driven by Next_AlliceIndex and IsLast_Allice.
    /// </summary>
    void CreatLeagueEle()
    {

        if (LeagueItemGroup.Count <= 0)
        {

            int count = SearchLeagueInfoGroup.Count <= 9 ? SearchLeagueInfoGroup.Count : 9;
            for (var i = 0; i < count; i++)
            {
                GameObject m_item = GameObject.Instantiate(AllianceItem.gameObject) as GameObject;
                m_item.transform.parent = Tab_Alliance_grid.gameObject.transform;
                m_item.transform.localPosition = Vector3.zero;
                m_item.transform.localScale = Vector3.one;

                LeagueItemGroup.Add(m_item);

                ShowLeagueInfo(m_item, i);
            }

            Tab_Alliance_grid.Reposition();

            m_UIWrap_tab_2.onInitializeItem = (go, index, realIndex) =>
            {
                ShowLeagueInfo(go, index);
                
                    if (index == CommonMgr.Instance.Next_AlliceIndex - 1)
                    {
                        if (CommonMgr.Instance.IsLast_Allice)
                            return;
                        addLoadingUI();

                        TimerMgr.Instance.AddTimer(() =>
                        {
                            CommonMgr.Instance.c2s_search_player_or_league_requestEx(CurTab, saveStr, CommonMgr.Instance.Next_AlliceIndex, true);
                            return false;
                        }, 1f, 0, 0);
                    }

            };
            m_UIWrap_tab_2.ReStart();
        }
        m_UIWrap_tab_2.maxIndex = SearchLeagueInfoGroup.Count;
    }

    /// <summary>
    /// Rebinds the row's widgets like ShowPlayerInfo. Clicking the view button hides this page
    /// before opening the alliance page with the captured id.
    /// </summary>
    void ShowLeagueInfo(GameObject m_item, int index)
    {
        var item_AllianceInfo = m_item.GetComponent<SearchUIItem>();
        item_AllianceInfo.Icon = m_item.transform.Find("FlagItem").gameObject;
        item_AllianceInfo.Info_a = m_item.transform.Find("Lbl_name").gameObject.GetComponent<UILabel>();
        item_AllianceInfo.Info_b = m_item.transform.Find("Lbl_alliance").gameObject.GetComponent<UILabel>();
        item_AllianceInfo.Info_c = m_item.transform.Find("Icon_Combat/lbl_num").gameObject.GetComponent<UILabel>();
        item_AllianceInfo.markIcon = m_item.transform.Find("Icon_Combat").gameObject.GetComponent<UISprite>();
        item_AllianceInfo.Button = m_item.transform.Find("Btn_view").gameObject.GetComponent<UIButton>();

        uint alliceId = SearchLeagueInfoGroup[index].league_id;
        UIEventListener.Get(item_AllianceInfo.Button.gameObject).onClick = (go) => {
            UIMgr.Instance.Hide(EUIPage.UI_Search);
            UIMgr.Instance.Open(EUIPage.UI_AllianceMain, alliceId);
        };
        item_AllianceInfo.ButtonLable = m_item.transform.Find("Btn_view/Label").gameObject.GetComponent<UILabel>();
        var temp = SearchLeagueInfoGroup[index];

        item_AllianceInfo.Inst();
        string Info_a = "(" + temp.league_tag + ")" + temp.league_name;
        // The localized alliance_11 text is used as a format string, with the leader name as its
        // first argument.
        string Info_b = string.Format(I18N.T("alliance_11"), temp.leader_name);
        string Info_c = temp.league_power.ToString();


        item_AllianceInfo.SetInfoShow(Info_a, Info_b, Info_c);
        //Icon

        // A recycled row keeps its flag and only refreshes it: InitFields may run once per flag.
        var flagItems = item_AllianceInfo.Icon.GetComponents<LeagueFlag_Item>();
        if (flagItems.Length == 0)
            item_AllianceInfo.Icon.AddComponent<LeagueFlag_Item>().InitFields(new LeagueFlagInfo(temp.league_flag), 3300);
        else
            flagItems[0].Update_Flag_All(new LeagueFlagInfo(temp.league_flag));
    }

    /// <summary>
    /// Holds at most one loading row; addLoadingUI does nothing while it is set, and
    /// DestroyLoadingUI clears it.
    /// </summary>
    GameObject m_LoadingUI = null;

    //Loading
    void addLoadingUI()
    {

        if (m_LoadingUI != null)
            return;
        GameObject LoadingUI_clone = GameObject.Instantiate(LoadingUI) as GameObject;

        // Stays inactive while it is reparented and positioned, then is shown once it is placed.
        if (!LoadingUI_clone) return;

            LoadingUI_clone.SetActive(false);

        // Places the loading row one cell past the loaded rows. For example, with a cellHeight of
        // 100 and Next_playerIndex 20, y becomes -2000.
        float cellHeight = 0;
        if (CurTab == 1)
        {

            // Passing false to SetParent keeps local values, so the localPosition set below
            // applies within the grid.
            LoadingUI_clone.transform.SetParent(Tab_Player_grid.transform, false);
            cellHeight = -Tab_Player_grid.cellHeight * CommonMgr.Instance.Next_playerIndex;
        }
        if (CurTab == 2)
        {
            LoadingUI_clone.transform.SetParent(Tab_Alliance_grid.transform, false);
            cellHeight = -Tab_Alliance_grid.cellHeight * CommonMgr.Instance.Next_AlliceIndex;
        }


        m_LoadingUI = LoadingUI_clone;
        LoadingUI_clone.transform.localPosition = new Vector3(0, cellHeight, 0); ;
            LoadingUI_clone.SetActive(true);

    }

    /// <summary>
    /// Called at the start of each response, so a loading row lasts only until the requested page
    /// arrives.
    /// </summary>
    void DestroyLoadingUI()
    {
        if (m_LoadingUI != null)
        {
            GameObject.DestroyImmediate(m_LoadingUI);
            m_LoadingUI = null;
        }
    }

    void onDragStartFunc(GameObject OB)
    {
    
    }
    void onDragEndFunc(GameObject OB)
    {
       
    }

    /// <summary>
    /// Acts only on the alliance tab once it has rows. It turns the panel's y offset into a row
    /// index with integer division; for example, y = 250 with a cellHeight of 100 gives 2. An
    /// offset of 5 or less passes -1.
    /// </summary>
    void OnDrag(GameObject go, Vector2 vec)
    {

        if (CurTab == 2)
        {
            if (LeagueItemGroup.Count > 0)
            {
                int index;
                var pos = panel_right.transform.localPosition;
                if(pos.y>5)
                {
                    index = (int)panel_right.transform.localPosition.y / (int)Tab_Alliance_grid.cellHeight;
                    HideChildEffectBefore(index);
                }
                else
                {
                    HideChildEffectBefore(-1);
                }

            }
        }

    }

    void HideChildEffectBefore(int index)
    {

    }
}
