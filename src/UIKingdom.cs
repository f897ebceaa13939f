/*
 * Runs the kingdom-map HUD page: the bottom button bar, the coordinate label, an arrow at the
 * screen edge pointing to the player's current castle, and popups for adding, editing, listing,
 * deleting and sharing coordinate bookmarks. Open loads the prefab, and fillContent then caches
 * every widget in InitPage and shows or hides the wild panel for the current scene. Bookmark
 * changes go to the server through NetMgr. The replies come back as events (MapCollectListAdd,
 * MapCollectListRemove, MapCollectListUpdate) that clear and rebuild the list grids. The add/edit
 * popup, the save and the share actions all work on the one record in tempCollinfo. The edge arrow
 * is redrawn every frame by a coroutine that runs while OpenDisMark stays true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//界面类，此为主界面的模板代码，其它界面请参照完成
public class UIKingdom : UIBase
{
    /// <summary>
    /// Name of the prefab loaded from the "ui.ab" bundle in Open; it also appears in the error
    /// logged when the page object is missing during a scale toggle.
    /// </summary>
    private readonly string UIAssetName = "KingdomUI";
    //主界面容器节点
    private GameObject wildPanel;


    //粗略大陆坐标
    private UILabel mCoord;

    //收藏坐标的结构
    private CollInfo tempCollinfo;
    //督军详情按钮
    private UIButton m_BtnTroops;
    //大地图缩放按钮
    private UIButton m_BtnScale;
    //添加收藏坐标界面
    private GameObject m_Btn_AddPanel;
    //添加的收藏坐标的名称
    private UIInput m_lbl_cName;
    //添加的收藏坐标位置信息（更改大陆后会有改变）
    private UILabel m_lbl_Pos;
    //添加界面的三个收藏分类
    private UIToggle m_AddPane_Fav, m_AddPane_Fri, m_AddPane_Eme;
    //分享收藏坐标的添加收藏
    private UIButton m_btn_Share, m_btn_Add, m_btn_Close;
    //坐标的收藏界面的GameObject
    private GameObject m_CollectPanel;
    //关闭收藏坐标界面的按钮
    private UIButton m_CPan_Close;
    //按类型分组收藏列表
    private UIGrid m_CPanGrid_All, m_CPanGrid_Fav, m_CPanGrid_Fri, m_CPanGrid_Emy;
    //预设的单个收藏条目（找到时可增加单独item脚本，将相关方法写入）
    private GameObject m_CPan_CollItem;
    //创建的收藏条目中的信息
    private UILabel CID, CName;
    /// <summary>
    /// Labels and buttons on the SearchItem template; AddCollectItem writes the ID, name and
    /// position here before cloning, so every clone starts with that text and colour.
    /// </summary>
    private UISprite CPic;
    private UILabel CPos;
    private UIButton CBtn_Edit, CBtn_Dele;

    //删除收藏坐标提示界面
    private GameObject m_DCollPanel;
    //删除的收藏坐标的名称
    private UILabel m_DCollP_Name;
    //删除的收藏坐标位置信息(切换大陆会有变化)
    private UILabel m_DCollP_Pos;
    //删除的收藏坐标ID（及此物品在此分类中的id，不是总ID）
    private UILabel m_DCollP_ID;

    //屏幕边缘指示箭头
    private GameObject DisMark;
    /// <summary>
    /// Left and right variants of the arrow's caption; only one is active at a time, chosen by
    /// isRightText in SetDisMark.
    /// </summary>
    private GameObject DisMark_Right, DisMark_Left;
    private UILabel DMNum_Right, DMNum_Left;
    /// <summary>
    /// Widget whose height sets the arrow's vertical travel; the horizontal travel comes from the
    /// screen width instead.
    /// </summary>
    private UIWidget MarkRange;
    private bool isRightText;
    /// <summary>
    /// Loop flag for the ShowMarkAndTag coroutine; setting it false lets the coroutine end and hide
    /// the arrow on its next frame.
    /// </summary>
    public bool OpenDisMark = false;
    /// <summary>
    /// Scratch rotation and position for the arrow, refilled by SetDisMark on every frame before
    /// they are applied.
    /// </summary>
    private Vector3 MarkMove;
    private Quaternion MarkRote;
    //屏幕中心坐标
    private Vector3 sPos, tPos, SCenter;
    /// <summary>
    /// Vertical pixel shift of the coordinate label when the map view is scaled; it is subtracted
    /// on entering and added on leaving, so a pair of toggles returns the label to where it
    /// started.
    /// </summary>
    private const int CoordMove = 160;
    //指示箭头活动范围
    private float mRangeX, mRangeY;
    //屏幕四角度数
    private float maxAngle;

    //大地图的缩放
    private bool isScaledView = false;
    //收藏坐标的类型(添加还是编辑)
    private CollectType m_CollectType;

    //查找指定玩家服务器的按钮
    private GameObject Click;
    /// <summary>
    /// Overlay and tip shown when the camera is in another kingdom; both start hidden in InitPage.
    /// </summary>
    private GameObject m_Mask_Root;
    private GameObject m_MTis;
    private UILabel m_lbl_kingdomid;
    /// <summary>
    /// Cancel button of the delete prompt, cached so the back key can fire whatever handler
    /// ShowDeltPanel last bound to it.
    /// </summary>
    private UIButton btn_Del_Cancel;

    public UIKingdom() { }

    #region 界面方法==============
    /// <summary>
    /// Back-key handling works through the popups in a fixed order: the add/edit popup first, then
    /// the delete prompt, then the bookmark list. Each is closed by running its own close button's
    /// onClick, so the same cleanup runs as for a tap. Only when none of these branches applies is
    /// the escape passed on through EventSysteam.
    /// </summary>
    public override void ClickReturnBack()
    {
        if (m_Btn_AddPanel.active)
        {
            EventDelegate.Execute(m_btn_Close.onClick);
        }
        else if (transform == m_DCollPanel.active)
        {
            EventDelegate.Execute(btn_Del_Cancel.onClick);
        }
        else if (transform == m_CollectPanel.active)
        {
            EventDelegate.Execute(m_CPan_Close.onClick);
        }
        else
        {
            EventSysteam.KingDomdRaiseClickEscape();
        }
    }
    /// <summary>
    /// Base setup runs first, then the prefab is requested by bundle and asset name; onLoadRes
    /// receives the loaded asset.
    /// </summary>
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);

        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    /// <summary>
    /// Each subscription here must have an exact twin in removeEventListener, with the same generic
    /// type and handler, or the handler will keep firing after the page closes. Two events route to
    /// OnPressBottomBtn.
    /// </summary>
    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<bool>((int)ECoreEventType.GameEvent_KingUI_UpdateBtnView, OnRefreshUIView);
        EventMgr.Instance.AddEventListener<bool>((int)ECoreEventType.Main_UI_CHECK_MARCH, OnRefreshTrooplistBtn);
        EventMgr.Instance.AddEventListener<CollInfo>((int)ECoreEventType.EGameEvent_KingDom_OpenAddPanel, OnOpenAddPanel);
        EventMgr.Instance.AddEventListener<uint>((int)ECoreEventType.MapCollectListAdd, AddSuccess);
        EventMgr.Instance.AddEventListener<int>((int)ECoreEventType.MapCollectListUpdate, RequestCollSuccess);
        EventMgr.Instance.AddEventListener<uint>((int)ECoreEventType.MapCollectListRemove, DeleteSuccess);
        EventMgr.Instance.AddEventListener<bool>((int)ECoreEventType.GameEvent_TouchPanel_State, OnShowDisMarkAndCoordTag);
        EventMgr.Instance.AddEventListener<List<league_coord_data>>((int)ECoreEventType.GameEvent_League_coord, OpenThumbnail_Event);
        EventMgr.Instance.AddEventListener<bool>((int)ECoreEventType.EGameEvent_KingDom_OpenScaleView, OnRefreshDisMark);
        EventMgr.Instance.AddEventListener<int>((int)ECoreEventType.EGameEvent_KingDom_OpenUICamera, OnPressBottomBtn);
        EventMgr.Instance.AddEventListener<int>((int)ECoreEventType.EGameEvent_KingUI_WhetherOpenView, OnPressBottomBtn);
        EventMgr.Instance.AddEventListener<uint>((int)ECoreEventType.EGameEvent_KingDom_Show_Tips, Show_Other_Kingdom_Mask);
    }

    protected override void fillContent()
    {
        InitPage();
        OpenKindomWildUIView(); 
    }

    /// <summary>
    /// Mirror of addEventListener; the generic type on each call has to match the one used when
    /// adding.
    /// </summary>
    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<bool>((int)ECoreEventType.GameEvent_KingUI_UpdateBtnView, OnRefreshUIView);
        EventMgr.Instance.RemoveEventListener<bool>((int)ECoreEventType.Main_UI_CHECK_MARCH, OnRefreshTrooplistBtn);
        EventMgr.Instance.RemoveEventListener<CollInfo>((int)ECoreEventType.EGameEvent_KingDom_OpenAddPanel, OnOpenAddPanel);
        EventMgr.Instance.RemoveEventListener<uint>((int)ECoreEventType.MapCollectListAdd, AddSuccess);
        EventMgr.Instance.RemoveEventListener<int>((int)ECoreEventType.MapCollectListUpdate, RequestCollSuccess);
        EventMgr.Instance.RemoveEventListener<uint>((int)ECoreEventType.MapCollectListRemove, DeleteSuccess);
        EventMgr.Instance.RemoveEventListener<bool>((int)ECoreEventType.GameEvent_TouchPanel_State, OnShowDisMarkAndCoordTag);
        EventMgr.Instance.RemoveEventListener<List<league_coord_data>>((int)ECoreEventType.GameEvent_League_coord, OpenThumbnail_Event);
        EventMgr.Instance.RemoveEventListener<bool>((int)ECoreEventType.EGameEvent_KingDom_OpenScaleView, OnRefreshDisMark);
        EventMgr.Instance.RemoveEventListener<int>((int)ECoreEventType.EGameEvent_KingDom_OpenUICamera, OnPressBottomBtn);
        EventMgr.Instance.RemoveEventListener<int>((int)ECoreEventType.EGameEvent_KingUI_WhetherOpenView, OnPressBottomBtn);
        EventMgr.Instance.RemoveEventListener<uint>((int)ECoreEventType.EGameEvent_KingDom_Show_Tips, Show_Other_Kingdom_Mask);
    }
    /// <summary>
    /// Only event values 1 and 2 act, and only while the map is in scaled view: the toggle is run
    /// once more to restore the normal layout before another view opens. Any other value is
    /// ignored.
    /// </summary>
    void OnPressBottomBtn(CoreEvent<int> e)
    {
        if (e.Data == 1 || e.Data == 2)
        {
            //回退弹窗信息
            if (isScaledView) BtnEventScaleKingdomUI();
        }
    }
    /// <summary>
    /// Bound to the name input's submit; the filtered text goes back into the input and into the
    /// record being edited, so what the user sees matches what will be saved.
    /// </summary>
    void OnChanged() {
        tempCollinfo.cName = m_lbl_cName.value = UIUsefulTool.FilterSensitiveWord(m_lbl_cName.value);
    }
    /// <summary>
    /// Looks up and caches every widget by its path under the prefab, binds the click handlers and
    /// sets the fixed texts. It must run before any handler uses these fields; fillContent calls it
    /// first. Paths must match the prefab exactly.
    /// </summary>
    private void InitPage()
    {
        wildPanel = getChild("Wild").gameObject;

        m_Btn_AddPanel = getChild("AddPop").gameObject;
        m_lbl_cName = getElement<UIInput>(m_Btn_AddPanel.transform, "Info/InputName");
        m_lbl_cName.onSubmit.Add(new EventDelegate(OnChanged));
        m_lbl_Pos = getElement<UILabel>(m_Btn_AddPanel.transform, "Info/lbl_Pos");
        m_AddPane_Fav = getElement<UIToggle>(m_Btn_AddPanel.transform, "Info/btn_Favorit");
        m_AddPane_Fri = getElement<UIToggle>(m_Btn_AddPanel.transform, "Info/btn_Friend");
        m_AddPane_Eme = getElement<UIToggle>(m_Btn_AddPanel.transform, "Info/btn_Eneny");
        m_btn_Share = getElement<UIButton>(m_Btn_AddPanel.transform, "Info/btn_Share");
        m_btn_Add = getElement<UIButton>(m_Btn_AddPanel.transform, "Info/btn_Add");
        m_btn_Close = getElement<UIButton>(m_Btn_AddPanel.transform, "Black_Bg");

        m_BtnTroops = getElement<UIButton>("Wild/Btns/Btn_Troop");
        m_BtnScale = getElement<UIButton>("Wild/Btn_Hide");

        m_DCollPanel = getChild("DelPop").gameObject;
        m_DCollP_Name = getElement<UILabel>(m_DCollPanel.transform, "Bg/Info/InputName/Label");
        m_DCollP_Pos = getElement<UILabel>(m_DCollPanel.transform, "Bg/Info/lbl_Pos");
        m_DCollP_ID = getElement<UILabel>(m_DCollPanel.transform, "Bg/Info/lbl_ID");

        m_CollectPanel = getChild("CollectPop").gameObject;
        m_CPan_Close = getElement<UIButton>(m_CollectPanel.transform, "Title/btn_Close");
        m_CPanGrid_All = getElement<UIGrid>(m_CollectPanel.transform, "InfoView/ScrollView/Grid_All");
        m_CPanGrid_Fav = getElement<UIGrid>(m_CollectPanel.transform, "InfoView/ScrollView/Grid_Fav");
        m_CPanGrid_Fri = getElement<UIGrid>(m_CollectPanel.transform, "InfoView/ScrollView/Grid_Fri");
        m_CPanGrid_Emy = getElement<UIGrid>(m_CollectPanel.transform, "InfoView/ScrollView/Grid_Emy");
        m_CPan_CollItem = m_CollectPanel.transform.FindChild("SearchItem").gameObject;
        CID = getElement<UILabel>(m_CPan_CollItem.transform, "lbl_ID");
        CName = getElement<UILabel>(m_CPan_CollItem.transform, "lbl_Name");
        CPos = getElement<UILabel>(m_CPan_CollItem.transform, "lbl_Pos");
        CPic = getElement<UISprite>(m_CPan_CollItem.transform, "spr_Pic");
        CBtn_Edit = getElement<UIButton>(m_CPan_CollItem.transform, "btn_Edit");
        CBtn_Dele = getElement<UIButton>(m_CPan_CollItem.transform, "btn_Delt");

        // The arrow and both of its captions get the same localized title; only the number labels
        // change at runtime.
        DisMark = getChild("Wild/DisMark").gameObject;
        MarkRange = getElement<UIWidget>("Wild/MarkRange");
        DisMark_Right = getChild(DisMark.transform, "rightText").gameObject;
        getElement<UILabel>(DisMark_Right.transform, "lbl_Name").text = I18N.T("world_info_13");
        DisMark_Left = getChild(DisMark.transform, "leftText").gameObject;
        getElement<UILabel>(DisMark_Left.transform, "lbl_Name").text = I18N.T("world_info_13");
        DMNum_Right = getElement<UILabel>(DisMark_Right.transform, "lbl_Num");
        DMNum_Left = getElement<UILabel>(DisMark_Left.transform, "lbl_Num");

        mCoord = getElement<UILabel>("Wild/Coord");

		btn_Del_Cancel = m_DCollPanel.transform.FindChild("Bg/Info/btn_Can").GetComponent<UIButton>();

        // Tapping the edge arrow moves the camera back to the player's castle. setButtonClickEvent
        // is given the method name as a string, so renaming CameraBackToCity breaks this binding.
        setButtonClickEvent(DisMark.GetComponent<UIButton>(), this, "CameraBackToCity");

        // The return button on the other-kingdom overlay uses the same camera-back handler as the
        // arrow.
        m_Mask_Root = getChild("MaskRoot").gameObject;
        setButtonClickEvent(getElement<UIButton>(m_Mask_Root.transform, "Return/Black"), this, "CameraBackToCity");
        getElement<UILabel>(m_Mask_Root.transform, "Return/Black/Label").text = I18N.T("country_exterior_6");
        m_Mask_Root.SetActive(false);
        m_MTis = getChild("Tips").gameObject;
        getElement<UILabel>(m_MTis.transform, "Black1/Label").text = I18N.T("country_exterior_9");
        m_lbl_kingdomid = getElement<UILabel>(m_MTis.transform, "Black2/Label");
        m_MTis.SetActive(false);

        getElement<UIButton>("Wild/Btns/Btn_Find");
        EventDelegate _de;

        setButtonClickEvent(m_btn_Share, this, "Btn_ShareCollect");
        setButtonClickEvent(m_btn_Add, this, "Btn_AddToCollect");
        setButtonClickEvent(m_btn_Close, this, "CloseACollPanel");
        setButtonClickEvent(m_CPan_Close, this, "CloseCollectPanel");
        setButtonClickEvent(m_BtnTroops, this, "BtnEventShowTroopList");
        setButtonClickEvent(m_BtnScale, this, "BtnEventScaleKingdomUI");


        /*------迷雾查询目标服务器------*/
        Click = getChild("Wild/Coord/Click").gameObject;
        // UIEventListener passes the clicked GameObject, which is why Btn_OpenSearchPanel takes a
        // GameObject parameter.
        UIEventListener.Get(Click).onClick = Btn_OpenSearchPanel;
        setButtonClickEvent(getElement<UIButton>("Wild/Btns/Btn_CityChange"), Btn_CityChange);
        setButtonClickEvent(getElement<UIButton>("Wild/Btns/Btn_WorldMap"), Btn_WroldMap);
        setButtonClickEvent(getElement<UIButton>("Wild/Btns/Btn_AllianCity"), Btn_AllianCity);
        setButtonClickEvent(getElement<UIButton>("Wild/Btns/Btn_Search"), Btn_MagicRange);
        setButtonClickEvent(getElement<UIButton>("Wild/Btns/Btn_Favorites"), ShowCollectPanel);
        setButtonClickEvent(getElement<UIButton>("Wild/Btns/Btn_KingdomMap"), Btn_OpenThumbnail);
        setButtonClickEvent(getElement<UIButton>("Wild/Btns/Btn_Find"), Btn_OpenFind);

        // ShowKey reads the add popup and the item template buttons, so it has to run after they
        // are cached above.
        ShowKey();


        // Hooks every tab toggle in the bookmark list, including inactive ones, since the true
        // argument also collects disabled children.
        UIToggle[] All_Toggle = m_CollectPanel.GetComponentsInChildren<UIToggle>(true);
        {
            for (int i = 0; i < All_Toggle.Length; i++)
            {
                // A fresh local on each pass gives each lambda its own toggle; capturing the loop
                // index instead would leave all lambdas on the last toggle.
                UIToggle toggles = All_Toggle[i];
                _de = new EventDelegate(() =>
                {
                    // onChange fires both when a tab turns on and when it turns off, so only the
                    // tab being selected acts. If the first object in its activate list has no
                    // children, the empty-list page is shown. For example, choosing the friend tab
                    // with no friend bookmarks shows it.
                    if (toggles.value)
                    {
                        UIMgr.Instance.Close(EUIPage.UI_Empty);
                        int num = toggles.GetComponent<UIToggledObjects>().activate[0].transform.childCount;
                        if (num <= 0)
                        {
                            DataMgr.Instance.whetherOpenSpacePage(0, "record_info", true, -150);
                        }
                    }
                });
                toggles.onChange.Add(_de);
            }
        }
    }

    /// <summary>
    /// Sets the bottom-bar and scale-button captions from localization keys; this runs again on a
    /// language switch, unlike the one-time texts set in ShowKey.
    /// </summary>
    protected override void handleLanguage()
    {
        base.handleLanguage();

        SetButtonText("Wild/Btns/Btn_CityChange", "btn1");
        SetButtonText("Wild/Btns/Btn_WorldMap", "btn2");
        SetButtonText("Wild/Btns/Btn_AllianCity", "btn3");
        SetButtonText("Wild/Btns/Btn_Search", "btn4");
        SetButtonText("Wild/Btn_Hide", "btn5");
        SetButtonText("Wild/Btns/Btn_Find", "btn8");
        SetButtonText("Wild/Btns/Btn_Favorites", "btn9");
        SetButtonText("Wild/Btns/Btn_KingdomMap", "btn10");
    }

    //显示文字
    private void ShowKey()
    {
        UILabel _lbl = getElement<UILabel>(m_Btn_AddPanel.transform, "temp_BG/PosName");
        _lbl.text = I18N.T("record_info_3");
        _lbl = getElement<UILabel>(m_Btn_AddPanel.transform, "Info/Label");
        _lbl.text = I18N.T("record_info_4");
        _lbl = getElement<UILabel>(m_Btn_AddPanel.transform, "Info/btn_Friend/Label");
        _lbl.text = I18N.T("record_info_5");
        _lbl = getElement<UILabel>(m_Btn_AddPanel.transform, "Info/btn_Eneny/Label");
        _lbl.text = I18N.T("record_info_6");
        _lbl = getElement<UILabel>(m_Btn_AddPanel.transform, "Info/btn_Favorit/Label");
        _lbl.text = I18N.T("record_info_3");
        _lbl = getElement<UILabel>(m_Btn_AddPanel.transform, "Info/btn_Share/Label");
        _lbl.text = I18N.T("record_info_7");
        _lbl = getElement<UILabel>(m_Btn_AddPanel.transform, "Info/btn_Add/Label");
        _lbl.text = I18N.T("record_info_8");

        _lbl = getElement<UILabel>("DelPop/Bg/Info/Label");
        _lbl.text = I18N.T("record_info_14");
        _lbl = getElement<UILabel>("DelPop/Bg/temp_BG/PosName");
        _lbl.text = I18N.T("record_info_13");
        _lbl = getElement<UILabel>("DelPop/Bg/Info/btn_Del/Label");
        _lbl.text = I18N.T("record_info_11");
        _lbl = getElement<UILabel>("DelPop/Bg/Info/btn_Can/Label");
        _lbl.text = I18N.T("research_btn_2");

        getElement<UILabel>(m_CollectPanel.transform, "Title/lbl_Title").text = I18N.T("record_info_3");
        getElement<UILabel>(m_CollectPanel.transform, "Btn_All/Label").text = I18N.T("record_info_9");
        getElement<UILabel>(m_CollectPanel.transform, "Btn_All/Btn_All_enable/Label").text = I18N.T("record_info_9");
        getElement<UILabel>(m_CollectPanel.transform, "Btn_Fav/Label").text = I18N.T("record_info_3");
        getElement<UILabel>(m_CollectPanel.transform, "Btn_Fav/Btn_Pos_enable/Label").text = I18N.T("record_info_3");
        getElement<UILabel>(m_CollectPanel.transform, "Btn_Fri/Label").text = I18N.T("record_info_5");
        getElement<UILabel>(m_CollectPanel.transform, "Btn_Fri/Btn_Friend_enable/Label").text = I18N.T("record_info_5");
        getElement<UILabel>(m_CollectPanel.transform, "Btn_Emy/Label").text = I18N.T("record_info_6");
        getElement<UILabel>(m_CollectPanel.transform, "Btn_Emy/Btn_Enemy_enable/Label").text = I18N.T("record_info_6");

        getElement<UILabel>(CBtn_Edit.transform, "Label").text = I18N.T("record_info_10");
        getElement<UILabel>(CBtn_Dele.transform, "Label").text = I18N.T("record_info_11");
    }
    #endregion

    //打开主界面
    private void OpenKindomWildUIView()
    {
        if (SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_KingDom)
        {
            if (!wildPanel.activeSelf)
                wildPanel.SetActive(true);
            RefreshTrooplistBtn();
        }
        else
        {
            wildPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Besides refreshing the panel, this syncs ChangedCityIndex to the castle whose GUID matches
    /// DataMgr.CCastleGuid, so the next city switch moves on from the castle on screen. If none
    /// matches, the index stays as it was.
    /// </summary>
    private void OnRefreshUIView(CoreEvent<bool> e)
    {
        OpenKindomWildUIView();
        for (int i = 0; i < DataMgr.Instance.CastlesInfo.Count; i++)
        {
            if (DataMgr.Instance.CastlesInfo[i].GUID == DataMgr.CCastleGuid)
            {
                ChangedCityIndex = i;
                break;
            }
        }
    }

    /// <summary>
    /// Adds up the march-queue bars across all castles; for example, 2 marches in one castle and 1
    /// in another shows the troop button with "3". A total of zero hides the button. Nothing
    /// changes while the wild panel is hidden.
    /// </summary>
    private void RefreshTrooplistBtn()
    {
        if (wildPanel.activeSelf)
        {
            int num = 0;
            for (int i = 0; i < DataMgr.Instance.CastlesInfo.Count; i++)
            {
                if (DataMgr.Instance.CastlesInfo[i].GetTimeQueue(TimeQueueType.March).UIBars.Count > 0)
                    num += DataMgr.Instance.CastlesInfo[i].GetTimeQueue(TimeQueueType.March).UIBars.Count;
            }

            if (num > 0)
            {
                m_BtnTroops.gameObject.SetActive(true);
                getElement<UILabel>(m_BtnTroops.transform, "lbl_Num").text = num.ToString();
            }
            else
            {
                m_BtnTroops.gameObject.SetActive(false);
            }
        }
    }

    private void OnRefreshTrooplistBtn(CoreEvent<bool> e)
    {
        RefreshTrooplistBtn();
    }
    /// <summary>
    /// 打开督军详情界面
    /// </summary>
    private void BtnEventShowTroopList()
    {
        UIMgr.Instance.Open(EUIPage.UI_marchList);
    }

    #region 添加与编辑收藏坐标
    /// <summary>
    /// 打开添加收藏坐标的界面
    /// </summary>
    /// <param name="e"></param>
    private void OnOpenAddPanel(CoreEvent<CollInfo> e)
    {
        // Bookmarks opened from outside the list are treated as new, so the category toggles are
        // not forced.
        OpenAddPanel(e.Data,false);
    }
    /// <summary>
    /// Shared by add and edit: the record is stored in tempCollinfo for the save and share buttons.
    /// Its position text is rebuilt in the form "K:&lt;kingdom&gt; X:&lt;x&gt; Y:&lt;y&gt;", for
    /// example "K:12 X:300 Y:45".
    /// </summary>
    private void OpenAddPanel(CollInfo cInfo, bool _changeT)
    {
        tempCollinfo = cInfo;
        {
            tempCollinfo.cPos = "K:" + cInfo.kingid + " X:" + cInfo.xID + " Y:" + cInfo.yID;
        }
        m_lbl_cName.value = UIUsefulTool.FilterSensitiveWord(tempCollinfo.cName);
        m_lbl_Pos.text = tempCollinfo.cPos;
        // When editing, the category toggle follows the bookmark's own category (friend or enemy).
        // Otherwise it keeps its last state, which CloseACollPanel resets to favourite.
        if (_changeT)
        {
            if (cInfo.cType == CollectType.Friend)
            {
                m_AddPane_Fav.Set(false);
                m_AddPane_Fri.Set(true);
                m_AddPane_Eme.Set(false);
            }
            else if (cInfo.cType == CollectType.Enemy)
            {
                m_AddPane_Fav.Set(false);
                m_AddPane_Fri.Set(false);
                m_AddPane_Eme.Set(true);
            }
        }
        // The popup is shown and input moves to the front UI camera so the popup receives taps;
        // CloseACollPanel switches input back to the main UI camera.
        UIUsefulTool.WindowJump(m_Btn_AddPanel);
        UIMgr.Instance.SetUIEventSystem(EventCamera.MostFrontUICamera);
    }
    /// <summary>
    /// 关闭添加界面
    /// </summary>
	private void CloseACollPanel()
    {
        m_AddPane_Fav.Set(true);
        m_AddPane_Fri.Set(false);
        m_AddPane_Eme.Set(false);
        m_Btn_AddPanel.SetActive(false);

        UIMgr.Instance.SetUIEventSystem(EventCamera.MainUICamera);
    }

    /// <summary>
    /// 添加收藏
    /// </summary>
    private void Btn_AddToCollect()
    {
        if (m_AddPane_Fav.value)
        {
            tempCollinfo.cType = CollectType.Favourite;
        }
        else if (m_AddPane_Fri.value)
        {
            tempCollinfo.cType = CollectType.Friend;
        }
        else if (m_AddPane_Eme.value)
        {
            tempCollinfo.cType = CollectType.Enemy;
        }

        tempCollinfo.cName = UIUsefulTool.FilterSensitiveWord(m_lbl_cName.value);

        //编辑状态
        if (m_CollectPanel.gameObject.activeSelf)
        {
            NetMgr.Instance.UINetKingdomMap.SendMapCollectRequest(tempCollinfo, (uint)eCollectReqType.EDIT);
        }
        else//添加状态
        {
            tempCollinfo.ID = 0;
            NetMgr.Instance.UINetKingdomMap.SendMapCollectRequest(tempCollinfo, (uint)eCollectReqType.ADD);
        }
        CloseACollPanel();
    }

    /// <summary>
    /// After a successful add, the list is cleared, shown and requested again, so it opens even if
    /// it was closed.
    /// </summary>
    private void AddSuccess(CoreEvent<uint> num)
    {
        UIMgr.Instance.AddMainUINotify(I18N.T("record_info_12"));
        ShowCollectPanel();
    }
    /// <summary>
    /// 打开删除收藏坐标的界面
    /// </summary>
    private void BtnEventDeleteColl(uint cItemID)
    {
        if (DataMgr.Instance.CollListInfo.ContainsKey(cItemID))
        {
            ShowDeltPanel(DataMgr.Instance.CollListInfo[cItemID]);
        }
        else
        {
            Log.E("===========未找到原始收藏信息，删除失败！===========");
        }
    }
    /// <summary>
    /// 打开编辑收藏坐标的界面
    /// </summary>
    private void BtnEventEditColl(uint cItemID)
    {
        if (DataMgr.Instance.CollListInfo.ContainsKey(cItemID))
        {
            OpenAddPanel(DataMgr.Instance.CollListInfo[cItemID],true);
        }
        else
        {
            Log.E("===========未找到原始收藏信息，编辑失败！===========");
        }
    }
    /// <summary>
    /// 点击条目，跳转坐标
    /// </summary>
    /// <param name="cItemID"></param>
    private void BtnGoToColl(uint cItemID)
    {
        if (DataMgr.Instance.CollListInfo.ContainsKey(cItemID))
        {
            UnityEngineExtends.Click_Btn_GotoTar(DataMgr.Instance.CollListInfo[cItemID].kingid, DataMgr.Instance.CollListInfo[cItemID].xID, DataMgr.Instance.CollListInfo[cItemID].yID);
            CloseCollectPanel();
        }
        else
        {
            Log.E("===========未找到原始收藏信息，编辑失败！===========");
        }
    }
    /// <summary>
    /// 构建删除界面
    /// </summary>
    /// <param name="cinfo"></param>
    private void ShowDeltPanel(CollInfo cinfo)
    {
        m_DCollP_Name.text = cinfo.cName;
        m_DCollP_Pos.text = cinfo.cPos;
        m_DCollP_ID.text = cinfo.ID.ToString();

        EventDelegate _de = null;
        UIButton _btn = m_DCollPanel.transform.FindChild("Bg/Info/btn_Del").GetComponent<UIButton>();
        if (_btn != null)
        {
            _btn.onClick.Clear();
            _de = new EventDelegate(this, "DeleteCollItem");
            _de.parameters[0] = new EventDelegate.Parameter(cinfo.ID);
            _btn.onClick.Add(_de);
        }


        _btn = m_DCollPanel.transform.FindChild("Bg/Info/btn_Can").GetComponent<UIButton>();
        if (_btn != null)
        {
            _btn.onClick.Clear();
            _de = new EventDelegate(this, "CloseDeltPanel");
            _btn.onClick.Add(_de);
        }
        m_DCollPanel.SetActive(true);

        UIMgr.Instance.SetUIEventSystem(EventCamera.MostFrontUICamera);
    }

    /// <summary>
    /// Pairs with ShowDeltPanel: hides the prompt and returns input to the main UI camera.
    /// </summary>
    private void CloseDeltPanel()
    {
        m_DCollPanel.SetActive(false);

        UIMgr.Instance.SetUIEventSystem(EventCamera.MainUICamera);
    }

    /// <summary>
    /// The prompt closes before the request is sent. The record is read with the indexer and no
    /// ContainsKey check, so the ID must still be in CollListInfo at this point. The local entry is
    /// removed only when the removal event arrives.
    /// </summary>
    private void DeleteCollItem(uint id)
    {
        CloseDeltPanel();
        NetMgr.Instance.UINetKingdomMap.SendMapCollectRequest(DataMgr.Instance.CollListInfo[id], (uint)eCollectReqType.DELETE);
    }

    /// <summary>
    /// Drops the removed ID from the local cache if it is present, then clears and re-requests the
    /// list so the grids match.
    /// </summary>
    private void DeleteSuccess(CoreEvent<uint> num)
    {
        if (DataMgr.Instance.CollListInfo.ContainsKey(num.Data))
        {
            DataMgr.Instance.CollListInfo.Remove(num.Data);
        }


        ShowCollectPanel();
    }

    /// <summary>
    /// 填充个grid条目信息
    /// </summary>
    private void FillCollectGrid()
    {
        DataMgr.Instance.whetherOpenSpacePage(0, "record_info", true, -150);
        foreach (KeyValuePair<uint, CollInfo> item in DataMgr.Instance.CollListInfo)
        {
            UIMgr.Instance.Close(EUIPage.UI_Empty);
            AddCollectItem(item.Value);

        }
        m_CPanGrid_All.repositionNow = true;
        m_CPanGrid_Fav.repositionNow = true;
        m_CPanGrid_Fri.repositionNow = true;
        m_CPanGrid_Emy.repositionNow = true;

    }

    /// <summary>
    /// 添加单个记录
    /// </summary>
    /// <param name="cInfo"></param>
    private void AddCollectItem(CollInfo cInfo)
    {
        CID.text = cInfo.ID.ToString();
        CName.text = cInfo.cName;
        // Name colour by category: enemy red, friend green, favourite a dark brown.
        switch (cInfo.cType)
        {
            case CollectType.Enemy:
                CName.color = Color.red;
                break;
            case CollectType.Friend:
                CName.color = Color.green;
                break;
            case CollectType.Favourite:
                CName.color = new Color(0.21176471f, 0.10980392f, 0);
                break;
        }
        //没有找到按钮变颜色的方法。先手动转换
        string col = string.Format("{0}", "4485ff");
        string tempTar = "[" + col + "]" + cInfo.cPos + "[-]";
        CPos.text = string.Format("[u]{0}[/u]", tempTar);

        //添加到全部分类
        GameObject Item = Instantiate(m_CPan_CollItem) as GameObject;
        cInfo.collObj = Item;

        UIButton _btn = Item.transform.FindChild("btn_Delt").GetComponent<UIButton>();
        EventDelegate _de = new EventDelegate(this, "BtnEventDeleteColl");
        _de.parameters[0] = new EventDelegate.Parameter(cInfo.ID);
        _btn.onClick.Add(_de);
        // Button captions are set on the All-grid clone only; the category clone keeps the
        // captions ShowKey wrote on the template.
        getElement<UILabel>(_btn.transform, "Label").text = I18N.T("record_info_11");
        _btn = Item.transform.FindChild("btn_Edit").GetComponent<UIButton>();
        _de = new EventDelegate(this, "BtnEventEditColl");
        _de.parameters[0] = new EventDelegate.Parameter(cInfo.ID);
        _btn.onClick.Add(_de);
        getElement<UILabel>(_btn.transform, "Label").text = I18N.T("record_info_10");
        _btn = Item.transform.GetComponent<UIButton>();
        _de = new EventDelegate(this, "BtnGoToColl");
        _de.parameters[0] = new EventDelegate.Parameter(cInfo.ID);
        _btn.onClick.Add(_de);

        UIUsefulTool.SetGridChild(Item, m_CPanGrid_All.transform, true);
        //添加到相应位置
        GameObject Item1 = Instantiate(m_CPan_CollItem) as GameObject;

        _btn = Item1.transform.FindChild("btn_Delt").GetComponent<UIButton>();
        _de = new EventDelegate(this, "BtnEventDeleteColl");
        _de.parameters[0] = new EventDelegate.Parameter(cInfo.ID);
        _btn.onClick.Add(_de);
        _btn = Item1.transform.FindChild("btn_Edit").GetComponent<UIButton>();
        _de = new EventDelegate(this, "BtnEventEditColl");
        _de.parameters[0] = new EventDelegate.Parameter(cInfo.ID);
        _btn.onClick.Add(_de);

        _btn = Item1.transform.GetComponent<UIButton>();
        _de = new EventDelegate(this, "BtnGoToColl");
        _de.parameters[0] = new EventDelegate.Parameter(cInfo.ID);
        _btn.onClick.Add(_de);

        // Each category sets the icon on both clones and parents the second clone to its own
        // category grid.
        switch (cInfo.cType)
        {
            case CollectType.Favourite:
                getElement<UISprite>(Item.transform, "spr_Pic").spriteName = "Spr_ShouCang_ShouCang";
                getElement<UISprite>(Item1.transform, "spr_Pic").spriteName = "Spr_ShouCang_ShouCang";
                UIUsefulTool.SetGridChild(Item1, m_CPanGrid_Fav.transform, true);
                break;
            case CollectType.Friend:
                getElement<UISprite>(Item.transform, "spr_Pic").spriteName = "Spr_ShouCang_HaoYou";
                getElement<UISprite>(Item1.transform, "spr_Pic").spriteName = "Spr_ShouCang_HaoYou";
                UIUsefulTool.SetGridChild(Item1, m_CPanGrid_Fri.transform, true);
                break;
            case CollectType.Enemy:
                getElement<UISprite>(Item.transform, "spr_Pic").spriteName = "Spr_ShouCang_DiRen";
                getElement<UISprite>(Item1.transform, "spr_Pic").spriteName = "Spr_ShouCang_DiRen";
                UIUsefulTool.SetGridChild(Item1, m_CPanGrid_Emy.transform, true);
                break;
        }
    }

    /// <summary>
    /// 发送在世界聊天中分享坐标的请求
    /// </summary>
    private void Btn_ShareCollect()
    {
        ChatSytemData.ChatFlag inputData = new ChatSytemData.ChatFlag();
        inputData.flagType = ChatFlagType.SharePosition;
        inputData.arg = new ChatSytemData.SharePosition()
        {
            king = tempCollinfo.kingid,
            x = tempCollinfo.xID,
            y = tempCollinfo.yID
        };

        inputData.flagContent = string.Format("{0}^", tempCollinfo.cName);
        inputData.customContent = "K:" + tempCollinfo.kingid + " X:" + tempCollinfo.xID + " Y:" + tempCollinfo.yID;

        UIMgr.Instance.Open(EUIPage.UI_ChatShare, inputData);
        CloseACollPanel();
    }
    #endregion

    /// <summary>
    /// Opens the search popup from a tap on the coordinate label.
    /// </summary>
    private void Btn_OpenSearchPanel(GameObject ob)
    {
        UIMgr.Instance.Open(EUIPage.UI_KingdomSearchPop);
    }
    /// <summary>
    /// Turns off the kingdom camera, offsets the main menu and hides this page before the world map
    /// scene takes over.
    /// </summary>
    private void Btn_WroldMap()
    {
        KindomSceneMgr.Instance.KingdomCamera.enabled = false;
        UIMgr.Instance.Offset(EUIPage.UI_MainMenu, true);
        UIMgr.Instance.Hide(EUIPage.UI_Kingdom);
        WorldSceneMgr.Instance.Enter_WorldMap();
    }

    /// <summary>
    /// When the player is in an alliance and is viewing their own kingdom, alliance coordinates are
    /// requested first; the reply event reaches OpenThumbnail_Event, which opens the map and tags
    /// it. Otherwise the thumbnail map opens at once without tags.
    /// </summary>
    private void Btn_OpenThumbnail()
    {
        if (DataMgr.Instance.LeagueData.SelfLeagueID != 0 && DataMgr.CKingID == DataMgr.Instance.UserData.KingID)
        {
            NetMgr.Instance.UINetKingdomMap.league_coord_request(DataMgr.Instance.LeagueData.SelfLeagueID);
        }
        else
        {
            OpenThumbnail();
        }
    }
    private void Btn_OpenFind()
    {
        UIMgr.Instance.Open(EUIPage.UI_FindResource);
    }
    /// <summary>
    /// Same hand-off as the world map button, but it enters the thumbnail view.
    /// </summary>
    private void OpenThumbnail()
    {
        KindomSceneMgr.Instance.KingdomCamera.enabled = false;
        UIMgr.Instance.Offset(EUIPage.UI_MainMenu, true);
        UIMgr.Instance.Hide(EUIPage.UI_Kingdom);
        ThumbnailMgr.Instance.GoTo_Thumbnail();
    }
    /// <summary>
    /// The thumbnail view opens before the alliance tags are added from the event data.
    /// </summary>
    private void OpenThumbnail_Event(CoreEvent<List<league_coord_data>> e)
    {
        OpenThumbnail();
        ThumbnailMgr.Instance.InitLeagueTag(e.Data);
    }

    #region 收藏坐标功能
    /// <summary>
    /// The event's integer value is ignored; any list update rebuilds the grids from CollListInfo.
    /// </summary>
    private void RequestCollSuccess(CoreEvent<int> num)
    {
        FillCollectGrid();
    }
    /// <summary>
    /// 挨个删除ui元素，为重开界面做初始化,在删除和添加成功后也会调用此方法。可对应后端
    /// </summary>
    private void ShowCollectPanel()
    {
        ResetCollectPanel();

        m_CollectPanel.SetActive(true);
        NetMgr.Instance.UINetKingdomMap.SendGetMapCollectInfo(true);
        UIMgr.Instance.Offset(EUIPage.UI_MainMenu, true);

    }
    /// <summary>
    /// Also closes the empty-list page and clears the grids, so the next open starts empty; the
    /// main menu offset is undone.
    /// </summary>
    private void CloseCollectPanel()
    {
        m_CollectPanel.SetActive(false);
        UIMgr.Instance.Close(EUIPage.UI_Empty);

        ResetCollectPanel();

        UIMgr.Instance.Offset(EUIPage.UI_MainMenu, false);
    }

    /// <summary>
    /// Removes every child of the four grids; the template item is not under these grids, so it
    /// survives.
    /// </summary>
    private void ResetCollectPanel()
    {
        m_CPanGrid_All.transform.RemoveAllChild();
        m_CPanGrid_Fav.transform.RemoveAllChild();
        m_CPanGrid_Fri.transform.RemoveAllChild();
        m_CPanGrid_Emy.transform.RemoveAllChild();
    }

    #endregion

    /// <summary>
    /// 放大、缩小 大地图
    /// </summary>
    private void BtnEventScaleKingdomUI()
    {
        Transform _CoordCheck = getChild("Wild/Coord");
        if (!isScaledView)
        {
            m_BtnScale.normalSprite = "Btn_Map_XianShi";
            UIMgr.Instance.Offset(EUIPage.UI_MainMenu, true);
            if (m_PageUI)
            {
                getChild("Wild/Btns").gameObject.SetActive(false);
            }
            else
            {
                Log.ETag("assets","预制已经被销毁,{0}",UIAssetName);
            }
            if (_CoordCheck)
            {
                _CoordCheck.localPosition = new Vector3(_CoordCheck.localPosition.x, _CoordCheck.localPosition.y - CoordMove, _CoordCheck.localPosition.z);
            }
            isScaledView = true;
        }
        else
        {
            m_BtnScale.normalSprite = "Btn_Map_YinCang";
            UIMgr.Instance.Offset(EUIPage.UI_MainMenu, false);
            if (m_PageUI)
            {
                getChild("Wild/Btns").gameObject.SetActive(true);
            }
            else
            {
                Log.ETag("assets","预制已经被销毁,{0}",UIAssetName);
            }
            if (_CoordCheck)
            {
                _CoordCheck.localPosition = new Vector3(_CoordCheck.localPosition.x, _CoordCheck.localPosition.y + CoordMove, _CoordCheck.localPosition.z);
            }
            isScaledView = false;
        }
    }

    /// <summary>
    /// Only while the arrow is active, the target point is recomputed from the current castle's
    /// tile, for example after the scale view changes.
    /// </summary>
    private void OnRefreshDisMark(CoreEvent<bool> e)
    {
        if (OpenDisMark)
        {
            tPos = KindomSceneMgr.Instance.GetLandPositionByXY(
                    DataMgr.Instance.GetCurCastleInfo().PosX,
                    DataMgr.Instance.GetCurCastleInfo().PosY);
        }
    }

    /// <summary>
    /// 指向自己城池上方的箭头指针(传递的是在大地图方向下，若是世界地图的需要设为false，(传递isshow时会传为相反的参数)
    /// </summary>
    /// <param name="e">是触控板打开时的状态</param>
    private void OnShowDisMarkAndCoordTag(CoreEvent<bool> e)
    {
        ShowDisMarkAndCoordTag(e.Data);
    }
    /// <summary>
    /// A false value only clears the flag, and the running coroutine then hides the arrow. A true
    /// value computes the arrow's movement box, half of (screen width minus 144) by half of the
    /// MarkRange height; with 1280 and 400 that is 568 by 200. The corner angle is atan2(200, 568),
    /// about 19.4 degrees.
    /// </summary>
    private void ShowDisMarkAndCoordTag(bool isshow)
    {
        OpenDisMark = isshow;
        if (!isshow) return;

        mRangeX = (Constants.Screen_Weight - 144) * 0.5f;
        mRangeY = MarkRange.height * 0.5f;
        maxAngle = Mathf.Atan2(mRangeY, mRangeX) * Mathf.Rad2Deg;
        tPos = KindomSceneMgr.Instance.GetLandPositionByXY(
                    DataMgr.Instance.GetCurCastleInfo().PosX,
                    DataMgr.Instance.GetCurCastleInfo().PosY);
        Transform _camera = KindomSceneMgr.Instance.KingdomCamera.transform;
        // The depth is the distance along the camera's view from the camera to the height 150,
        // found as (height - 150) divided by the sine of the pitch. For example, a camera at 450
        // with a 30 degree pitch gives 300 / 0.5 = 600, so ScreenToWorldPoint of the screen centre
        // lands on that plane.
        SCenter.Set(Screen.width * 0.5f, Screen.height * 0.5f, 
            (_camera.position.y - 150f) / Mathf.Sin(_camera.eulerAngles.x * Mathf.Deg2Rad));
        StartCoroutine(ShowMarkAndTag());
    }

    /// <summary>
    /// Each frame while OpenDisMark is true, the coordinate label is copied from the camera drag.
    /// The arrow and distance are updated only while viewing the player's own kingdom; in any other
    /// kingdom it is hidden. Once the flag turns false the loop ends and the arrow is hidden.
    /// </summary>
    private IEnumerator ShowMarkAndTag()
    {
        while (OpenDisMark)
        {
			mCoord.text = KindomSceneMgr.Instance.m_CameraDrag.coord;
            if (DataMgr.CKingID == DataMgr.Instance.UserData.KingID)
            {
                SetDisMark();
                SetMarkNum();
            }
            else
            {
                DisMark.SetActive(false);
            }
            yield return null;
        }
        DisMark.SetActive(false);
    }
    //设置指针
    private void SetDisMark()
    {
        sPos = KindomSceneMgr.Instance.KingdomCamera.ScreenToWorldPoint(SCenter);
        //判断屏幕内是否需要显示指针
        if (UIUsefulTool.IsInScreenRange(KindomSceneMgr.Instance.KingdomCamera,tPos))
        {
            DisMark.SetActive(false);
            return;
        }
        //开始计算两点间的角度
        float angle = UIUsefulTool.CalauteAngle(Vector3.zero,UIUsefulTool.GetScreenPos(KindomSceneMgr.Instance.KingdomCamera, tPos));
        //箭头左右移动
        if (angle >= -maxAngle && angle <= maxAngle)
        {
            if (tPos.x >= sPos.x)
            {
                isRightText = true;
                MarkRote = Quaternion.Euler(0f, 0f, angle);
                if (angle >= 0)
                {
                    MarkMove.Set(mRangeX, mRangeY * (angle / maxAngle), 0);
                }
                else
                {
                    MarkMove.Set(mRangeX, -mRangeY * (angle / -maxAngle), 0);
                }
            }
            else
            {
                isRightText = false;
                MarkRote = Quaternion.Euler(0f, 0f, angle - 180);
                if (angle >= 0)
                {
                    MarkMove.Set(-mRangeX, mRangeY * (angle / -maxAngle) , 0);
                }
                else
                {
                    MarkMove.Set(-mRangeX, -mRangeY * (angle / maxAngle), 0);
                }
            }

        }
        //箭头上下移动
        else
        {
            if (tPos.z >= sPos.z)
            {
                if (angle >= maxAngle)
                {
                    isRightText = true;
                    MarkRote = Quaternion.Euler(0f, 0f, angle);
                    MarkMove.Set(mRangeX * (90f - angle) / (90f - maxAngle), mRangeY, 0);
                }
                else
                {
                    isRightText = false;
                    MarkRote = Quaternion.Euler(0f, 0f, angle-180f);
                    MarkMove.Set(-mRangeX * (90f + angle) / (90f-maxAngle) , mRangeY, 0);
                }

            }
            else
            {
                if (angle >= maxAngle)
                {
                    isRightText = false;
                    MarkRote = Quaternion.Euler(0f, 0f, angle - 180f);
                    MarkMove.Set(-mRangeX * (90f - angle) / (90f - maxAngle), -mRangeY, 0);
                }
                else
                {
                    isRightText = true;
                    MarkRote = Quaternion.Euler(0f, 0f, angle);
                    MarkMove.Set(mRangeX * (90f + angle) / (90f - maxAngle), -mRangeY, 0);
                }

            }
        }
        // Both placement and rotation are relative to the arrow's parent. Arrows on the left side
        // are turned by angle - 180 so they point outwards, and isRightText shows the caption
        // variant for that side.
        DisMark.transform.localRotation = MarkRote;
        DisMark.transform.localPosition = MarkMove;
        if (!DisMark.activeInHierarchy)
        {
            DisMark.SetActive(true);
        }
        DisMark_Right.SetActive(isRightText);
        DisMark_Left.SetActive(!isRightText);
    }
    //设置距离
    private void SetMarkNum()
    {
        int num = UIUsefulTool.GetKilometreBetweenPos(tPos,sPos);
        DMNum_Right.text = num.ToString();
        DMNum_Left.text = num.ToString();
    }
    //回到自己的城池
    void CameraBackToCity()
    {
        UIMgr.Instance.CloseUITouchPanel();

        UserCastleInfo castle = DataMgr.Instance.GetCurCastleInfo();
        KindomSceneMgr.Instance.GotoTargetPosition(castle.KingID, castle.PosX, castle.PosY, false);
    }

    //更换城池
    int ChangedCityIndex = 0;
    /// <summary>
    /// Steps to the next castle, wrapping from the last to index 0, then skips castles that are not
    /// Active, giving up after list.Count steps. For example, with three castles and the index at
    /// 2, it goes to 0, and to 1 if castle 0 is inactive. When no castle is active it stops on an
    /// inactive one. The camera then moves to the chosen castle's GUID.
    /// </summary>
    void Btn_CityChange()
    {
        if (UIMgr.Instance.isTouchPanelOpen)
        {
            UIMgr.Instance.CloseUITouchPanel();
            KindomSceneMgr.Instance.OffLandTwinkle();
        }

        var list = DataMgr.Instance.CastlesInfo;

        if (ChangedCityIndex + 1 > list.Count - 1)
            ChangedCityIndex = 0;
        else
            ChangedCityIndex++;
        for (int i = 0; list[ChangedCityIndex].State != CastleState.Active && i < list.Count; i++)
        {
            if (ChangedCityIndex + 1 > list.Count - 1)
                ChangedCityIndex = 0;
            else
                ChangedCityIndex++;
        }

        KindomSceneMgr.Instance.ChangeCityPosView(list[ChangedCityIndex].GUID, 0);
    }
    //跳转至盟城
    void Btn_AllianCity()
    {
        if (DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueCastle_State == 1)
        {
            UnityEngineExtends.Click_Btn_GotoTar(DataMgr.Instance.LeagueData.UserLeagueInfo.Castle_KindID, DataMgr.Instance.LeagueData.UserLeagueInfo.Castle_PosX, DataMgr.Instance.LeagueData.UserLeagueInfo.Castle_PosY);
        }
        else if (DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueCastle_State == 2)
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("world_info_12"));
        }
        else
        {
            DataMgr.Instance.AllianceEntry = JoinAlliancePopEntry.MainMenu;
            UIMgr.Instance.Open(EUIPage.UI_Join_Alliance_Pop);
        }

    }

    /// <summary>
    /// Switches the skill casting range display in the kingdom scene.
    /// </summary>
    void Btn_MagicRange()
    {
        KindomSceneMgr.Instance.Set_SkillCasting_distance_State();
    }
    /// <summary>
    /// An event for the player's own kingdom hides the overlay. Any other kingdom shows the overlay
    /// and a tip with the kingdom number as "#" plus DataMgr.CKingID. The tip hides after 2 seconds
    /// through Invoke, and screen touches are blocked for the same 2 seconds.
    /// </summary>
    void Show_Other_Kingdom_Mask(CoreEvent<uint> e)
    {
        if (e.Data == DataMgr.Instance.UserData.KingID)
        {
            m_Mask_Root.SetActive(false);
        }
        else
        {
            m_Mask_Root.SetActive(true);
            m_MTis.SetActive(true);
            m_lbl_kingdomid.text = string.Format("#{0}", DataMgr.CKingID);
            Invoke("Hide_Tips", 2);
            UIMgr.Instance.BlockingScreenTouch(2f);
        }
    }
    /// <summary>
    /// Called by name from Invoke in Show_Other_Kingdom_Mask, so renaming it breaks the timed hide;
    /// the overlay itself stays visible.
    /// </summary>
    void Hide_Tips()
    {
        m_MTis.SetActive(false);
    }
}
