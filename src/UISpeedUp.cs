/*
 * Runs a speed-up panel that either targets one timed queue bar or lists usable items of one kind.
 * Open loads the panel asset, and fillContent wires the widgets through InitFields. It then
 * branches on the SpeedUIData subtype to set the title and progress display and to fill ItemGrid,
 * and both item-filling routes end in CheckIsHaveItem, which shows an empty-list hint after a
 * short timer. While the panel is open, handlers registered in addEventListener redraw the gold,
 * progress and VIP displays, apply item effects to the bar's remaining time, and close the page
 * when the bar finishes or the service switches. Each close path in this class goes through
 * OnClosePanel.
 */
using System;
using System.Collections;
using DG.Tweening;
using LitJson;
using UnityEngine;

public class UISpeedUp : UIBase
{
    private readonly string UIAssetName = "SpeedUpUI";

    private UILabel lbl_Title;
    private Transform Btn_Return;
    private Transform bar1;
    private Transform bar2;
    private Transform tProgressBar;
    private UILabel GoldNum;
    private mProgressBar ProgressBar;
    private UILabel barText;
    private UILabel barTextLeft;
    private UILabel barTextRight;
    /// <summary>
    /// Length handed to mProgressBar when it builds either a time bar or a number bar.
    /// </summary>
    private float MaxLength = 540f;
    /// <summary>
    /// Seconds in one day (24 * 60 * 60), used as the upper limit of the middle tier in
    /// CreatFreeCDItemOnThisUI.
    /// </summary>
    private int daySec = 86400;
    /// <summary>
    /// Template for the free-finish entry; CreatFreeCDItemOnThisUI clones it into ItemGrid and
    /// never uses this instance itself.
    /// </summary>
    private FreetoFinashItem m_tofinashItem;
    private UIGrid ItemGrid;
    private UIScrollView itemView;

    /// <summary>
    /// Set from m_Data in fillContent and read by the later event handlers to decide which mode the
    /// panel is in.
    /// </summary>
    private SpeedUIData uiData;

    public UISpeedUp()
    {
    }

    public override void Open(UIData uidata, object data = null)
    {
        // Base setup runs before the asset request, so m_Data is already stored when the loaded
        // asset is handled.
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void addEventListener()
    {
        // Each subscription here has a matching removal in removeEventListener, and the two lists
        // must stay paired so that no handler outlives the panel.
        EventMgr.Instance.AddEventListener<BarInfo>(ECoreEventType.UI_BAR_ISOVER, BarFinishedClose);
        EventMgr.Instance.AddEventListener<int>(ECoreEventType.UPDATE_BUFFDATA1, OnRefreshProgressBar);
        EventMgr.Instance.AddEventListener<int>(ECoreEventType.City_HeroPoint, Update_Info);
        EventMgr.Instance.AddEventListener<int>(ECoreEventType.SwitchService, ConnectLogic);
        EventSysteam.NotifyItem += CheckIsHaveItem;
        EventSysteam.UpdateUserGold += ShowGold;
        EventSysteam.NotifySpeed += AdvanceSpeedExpression;
        EventSysteam.upVipInfoMsg += OnVipInfoChanged;
    }

    protected override void fillContent()
    {
        // Widgets must be looked up before anything below reads them; a missing title label is
        // taken to mean the layout did not load, and the page closes at once.
        InitFields();
        if (!lbl_Title)
        {
            Close_Page_Event();
            return;
        }
        uiData = m_Data as SpeedUIData;
        if (uiData != null)
        {
            switch (uiData.Type)
            {
                case SpeedUIDataType.WithBarInfo:
                {
                    var data = uiData as SpeedUIDataWithBarInfo;
                    SetTitleWithBar(data);
                    // SetTitleWithBar has already closed the page when barData is null, so the
                    // item panel is skipped.
                    if (data.barData == null)
                    {
                        break;
                    }
                    PrepareItemPanelWithBar(data);
                    break;
                }
                case SpeedUIDataType.OnlyUse:
                {
                    var data = uiData as SpeedUIDataOnlyUse;
                    SetTitleOnlyUse(data);
                    PrepareItemPanelOnlyUse(data);
                    break;
                }
            }
        }
    }

    protected override void removeEventListener()
    {
        // Mirrors addEventListener one for one, with the same event types and the same handlers.
        EventMgr.Instance.RemoveEventListener<BarInfo>(ECoreEventType.UI_BAR_ISOVER, BarFinishedClose);
        EventMgr.Instance.RemoveEventListener<int>(ECoreEventType.UPDATE_BUFFDATA1, OnRefreshProgressBar);
        EventMgr.Instance.RemoveEventListener<int>(ECoreEventType.City_HeroPoint, Update_Info);
        EventMgr.Instance.RemoveEventListener<int>(ECoreEventType.SwitchService, ConnectLogic);
        EventSysteam.NotifyItem -= CheckIsHaveItem;
        EventSysteam.UpdateUserGold -= ShowGold;
        EventSysteam.NotifySpeed -= AdvanceSpeedExpression;
        EventSysteam.upVipInfoMsg -= OnVipInfoChanged;
    }

    public override void Dispose()
    {
        // Only references are released here; unsubscribing is done separately in
        // removeEventListener.
        base.Dispose();
        lbl_Title = null;
        Btn_Return = null;
        tProgressBar = null;
        GoldNum = null;
        ProgressBar = null;
        ItemGrid = null;
        m_tofinashItem = null;
    }

    private void InitFields()
    {
    	// Paths are relative to the loaded panel's hierarchy, so renaming a node in the asset
    	// breaks the lookup that uses it.
    	BtnCharge = getElement<UIButton>("Top/BtnRechargeGold");
        lbl_Title = getElement<UILabel>("Top/TopBg/Label");
        Btn_Return = getChild("Top/Btn_Return");
        GoldNum = getElement<UILabel>("Top/BtnRechargeGold/Label");

        tProgressBar = getChild("ListBg/bar/ProgressBar");

        bar1 = getChild("ListBg/bar");
        bar2 = getChild("ListBg/bar2");

        barText = getElement<UILabel>("ListBg/bar/Bg_Upper/Lbl_title");

        barTextLeft = getElement<UILabel>("ListBg/bar2/Bg_Upper/Lbl_left");
        barTextRight = getElement<UILabel>("ListBg/bar2/Bg_Upper/Lbl_right");

        // A fresh mProgressBar component is added each time this runs, and its block sprite and
        // main text are wired from children of the ProgressBar node.
        ProgressBar = tProgressBar.gameObject.AddComponent<mProgressBar>();
        ProgressBar.Bar_Block = getElement<UISprite>(tProgressBar, "pic_ProgressBar");
        ProgressBar.Bar_MainText = getElement<UILabel>(tProgressBar, "InfoTime");

        ItemGrid = getElement<UIGrid>("ListBg/ItemPanel/Grid");
        itemView = getElement<UIScrollView>("ListBg/ItemPanel");
        // Looked up as a template only; CreatFreeCDItemOnThisUI instantiates copies of it.
        m_tofinashItem = getElement<FreetoFinashItem>("freeItemOnspeedUI");
        // The return button and ClickReturnBack both go through OnClosePanel, so every close does
        // the same cleanup.
        setButtonClickEvent(Btn_Return, OnClosePanel);
        GoldNum.text = string.Format("{0:N0}", DataMgr.Instance.UserData.Gold);
        ShowGold(0);
    }

    public override void ClickReturnBack()
    {
        // Passing null is fine because OnClosePanel never reads its GameObject argument.
        OnClosePanel(null);
    }

    /// <summary>
    /// The event argument is ignored; the label always shows the stored gold with group separators
    /// (for example 1234567 becomes 1,234,567 under an English culture).
    /// </summary>
    private void ShowGold(int gold)
    {
        GoldNum.text = string.Format("{0:N0}", DataMgr.Instance.UserData.Gold);
    }
    /// <summary>
    /// Starts the flowing time bar, copies any subtext from the matching city bar, and picks the
    /// title by queue type; queue types not listed leave the title unchanged.
    /// </summary>
    private void SetTitleWithBar(SpeedUIDataWithBarInfo info)
    {
        if (null == info)
        {
            return;
        }
        // A bar-mode panel without a bar has nothing to speed up, so it closes instead of drawing
        // anything.
        if (null == info.barData)
        {
            Close_Page_Event();
            return;
        }
        var bar = info.barData;
        if (ProgressBar)
        {
            ProgressBar.CreatFlowTimeBar(MaxLength, bar, false);
        }
        // Hidden by default and shown again only when the city's own bar for the same castle, type
        // and id has a subtext to copy.
        barText.gameObject.SetActive(false);
        var obar = DataMgr.Instance.GetCityTimeBarInfo(DataMgr.CCastleGuid, bar.Type, bar.BarID);
        if (obar != null && obar.BarObj != null && obar.BarObj.Bar_SubText != null)
        {
            barText.gameObject.SetActive(true);
            barText.text = obar.BarObj.Bar_SubText.text;
        }
        switch (bar.Type)
        {
            case TimeQueueType.Daily_Task_Speed_Up:
            case TimeQueueType.League_Task_Speed_Up:
            case TimeQueueType.Vip_Task_Speed_Up:
                lbl_Title.text = I18N.T("task_daily_14");
                break;
            case TimeQueueType.Building:
                lbl_Title.text = I18N.T("speed_up_1");
                break;
            case TimeQueueType.Delete_Build:
                lbl_Title.text = I18N.T("btn_build_7");
                break;
            case TimeQueueType.Troop:
            case TimeQueueType.Trap:
                lbl_Title.text = I18N.T("building_info_train");
                break;
            case TimeQueueType.Recruit_Army:
            case TimeQueueType.Develop:
                lbl_Title.text = I18N.T("speed_up_3");
                break;
            case TimeQueueType.Equip:
                lbl_Title.text = I18N.T("b_craft_speedup");
                break;
            case TimeQueueType.Recover_Troop:
            case TimeQueueType.Recover_Trap:
                lbl_Title.text = I18N.T("speed_up_4");
                break;
            case TimeQueueType.March:
                {
                    // A march without march details falls back to the generic march title, the
                    // same one used for any march type other than resource_stay.
                    if (bar.MarchBarInfo == null)
                    { 
                        lbl_Title.text = I18N.T("speed_up_2"); 
                    }
                    else if (bar.MarchBarInfo.MType == march_Type.resource_stay)
                    {
                        lbl_Title.text = I18N.T("buff_category_name_8");
                    }
                    else
                    {
                        lbl_Title.text = I18N.T("speed_up_2");   
                    }
                    break;
                }
                case TimeQueueType.Vip_Exp :
                {
                    // The VIP experience queue gets no title change here; it swaps in the second
                    // bar and fills it with level and point values.
                    UpdateVipInfo();
                        break;
                }
                
        }
    }

    /// <summary>
    /// Unknown item types leave the title and layout untouched, but the item list is still built by
    /// PrepareItemPanelOnlyUse.
    /// </summary>
    private void SetTitleOnlyUse(SpeedUIDataOnlyUse info)
    {
        if (null == info)
        {
            return;
        }
        switch (info.itemType)
        {
            case "res_7":
                lbl_Title.text = I18N.T("energy_up_1");
                barText.gameObject.SetActive(false);
                // Moves the bar up by 15 units in its parent's space before drawing it as a count
                // of stored against current hero points.
                Vector2 pos = ProgressBar.transform.localPosition;
                pos.y += 15;
                ProgressBar.transform.localPosition = pos;
                ProgressBar.CreatNumBar(MaxLength, (int)DataMgr.Instance.UserData.HeroPoint.StoreNum, (int)DataMgr.Instance.UserData.HeroPoint.CurrentNum);
                break;
            case "march_back":
                lbl_Title.text = I18N.T("item_43201");
                // Closes this page when an item operation is reported; OnClosePanel removes this
                // handler again, and removing a handler that was never added does nothing.
                ItemMgr.op_Item_Handle += Close_Page_Event;
                SetPos();
                break;
            case "vip_point":
                lbl_Title.text = I18N.T("vip_use_point");
                SetPos();
                break;
            case "vip_time":
                lbl_Title.text = I18N.T("vip_use_time");
                SetPos();
                break;
        }
    }

    /// <summary>
    /// Used when there is no bar to show. It hides the bar's parent, makes the scroll panel's clip
    /// region 1026 tall and centred at the origin while keeping its width, and moves the grid to y
    /// 448 so the list fills the freed space.
    /// </summary>
    private void SetPos()
    {
        ProgressBar.transform.parent.gameObject.SetActive(false);
        Vector4 oldClipReg = itemView.panel.baseClipRegion;
        itemView.panel.baseClipRegion = new Vector4(0, 0, oldClipReg.z, 1026f);
        ItemGrid.transform.localPosition = new Vector3(0, 448f, 0);
    }

    /// <summary>
    /// Redraws the hero-point number bar only when the event data is 0; any other value is ignored.
    /// </summary>
    private void Update_Info(CoreEvent<int> e)
    {
        int data = e.Data;
        if (data == 0)
        {
            ProgressBar.CreatNumBar(MaxLength, (int)DataMgr.Instance.UserData.HeroPoint.StoreNum, (int)DataMgr.Instance.UserData.HeroPoint.CurrentNum);
        }
    }

    /// <summary>
    /// Fills ItemGrid for the bar's queue type. Building and Develop first get a free-finish entry,
    /// and most types then query a type-specific list and the general "speedup" list with the same
    /// JSON filter.
    /// </summary>
    private void PrepareItemPanelWithBar(SpeedUIDataWithBarInfo info)
    {
		BarInfo bar = info.barData;
        if (bar.Type == TimeQueueType.Building 
            || bar.Type == TimeQueueType.Develop 
            )
        {
            CreatFreeCDItemOnThisUI(bar);
        }

        Hashtable property = null;
        string strProperty = string.Empty;
        switch (bar.Type)
        {
            case TimeQueueType.Daily_Task_Speed_Up:
            case TimeQueueType.League_Task_Speed_Up:
            case TimeQueueType.Vip_Task_Speed_Up:
                // The filter serialises to an object holding "type" (the converted queue type) and
                // "id" (the bar id), so the item lists can be matched to this bar.
                property = new Hashtable();
                property.Add("type", NetUsefulTool.ConvertTimeQueueType(bar.Type));
                property.Add("id", bar.BarID);
                strProperty = JsonMapper.Serialize(property);
                ItemMgr.Instance.GetItemObjList("task_speedup", ItemGrid, strProperty);
                ItemMgr.Instance.GetItemObjList("speedup", ItemGrid, strProperty);
                break;
            case TimeQueueType.Building:
                property = new Hashtable();
                property.Add("type", NetUsefulTool.ConvertTimeQueueType(bar.Type));
                property.Add("id", bar.BarID);
                strProperty = JsonMapper.Serialize(property);
                ItemMgr.Instance.GetItemObjList("build_speedup", ItemGrid, strProperty);
                ItemMgr.Instance.GetItemObjList("speedup", ItemGrid, strProperty);
                break;
            case TimeQueueType.Delete_Build:
                property = new Hashtable();
                property.Add("type", NetUsefulTool.ConvertTimeQueueType(bar.Type));
                property.Add("id", bar.BarID);
                strProperty = JsonMapper.Serialize(property);
                ItemMgr.Instance.GetItemObjList("speedup", ItemGrid, strProperty);
                break;
            case TimeQueueType.Recruit_Army:
                property = new Hashtable();
                property.Add("type", NetUsefulTool.ConvertTimeQueueType(bar.Type));
                property.Add("id", bar.BarID);
                strProperty = JsonMapper.Serialize(property);
                ItemMgr.Instance.GetItemObjList("reserve_speed", ItemGrid, strProperty);
                break;
            case TimeQueueType.Troop:
                property = new Hashtable();
                property.Add("type", NetUsefulTool.ConvertTimeQueueType(bar.Type));
                property.Add("id", bar.BarID);
                strProperty = JsonMapper.Serialize(property);
                ItemMgr.Instance.GetItemObjList("troop_speedup", ItemGrid, strProperty);
                ItemMgr.Instance.GetItemObjList("speedup", ItemGrid, strProperty);
                break;
            case TimeQueueType.Trap:
                property = new Hashtable();
                property.Add("type", NetUsefulTool.ConvertTimeQueueType(bar.Type));
                property.Add("id", bar.BarID);
                strProperty = JsonMapper.Serialize(property);
                ItemMgr.Instance.GetItemObjList("trap_speedup", ItemGrid, strProperty);
                ItemMgr.Instance.GetItemObjList("speedup", ItemGrid, strProperty);
                break;
            case TimeQueueType.Equip:
                property = new Hashtable();
                property.Add("type", NetUsefulTool.ConvertTimeQueueType(bar.Type));
                property.Add("id", bar.BarID);
                strProperty = JsonMapper.Serialize(property);
                ItemMgr.Instance.GetItemObjList("equip_speedup", ItemGrid, strProperty);
                ItemMgr.Instance.GetItemObjList("speedup", ItemGrid, strProperty);
                break;
            case TimeQueueType.Develop:
                property = new Hashtable();
                property.Add("type", NetUsefulTool.ConvertTimeQueueType(bar.Type));
                property.Add("id", bar.BarID);
                strProperty = JsonMapper.Serialize(property);
                ItemMgr.Instance.GetItemObjList("reasearch_speedup", ItemGrid, strProperty);
                ItemMgr.Instance.GetItemObjList("speedup", ItemGrid, strProperty);
                break;
            case TimeQueueType.Recover_Troop:
                property = new Hashtable();
                property.Add("type", NetUsefulTool.ConvertTimeQueueType(bar.Type));
                property.Add("id", bar.BarID);
                strProperty = JsonMapper.Serialize(property);
                ItemMgr.Instance.GetItemObjList("recover_troop_speedup", ItemGrid, strProperty);
                ItemMgr.Instance.GetItemObjList("speedup", ItemGrid, strProperty);
                break;
            case TimeQueueType.Recover_Trap:
                property = new Hashtable();
                property.Add("type", NetUsefulTool.ConvertTimeQueueType(bar.Type));
                property.Add("id", bar.BarID);
                strProperty = JsonMapper.Serialize(property);
                ItemMgr.Instance.GetItemObjList("speedup", ItemGrid, strProperty);
                break;
            case TimeQueueType.Vip_Exp :
            {
                // The VIP list is queried with an empty JSON object, and the hint is shown right
                // away if it returns no items.
                if (ItemMgr.Instance.GetItemObjList("vip_point", this.ItemGrid, "{}").Count <= 0)
                {
                    DataMgr.Instance.whetherOpenSpacePage(0, "no_item_tips_3", true, -80);
                }
            }
                break;
            case TimeQueueType.March:
                {
                    // Without march details there is no march id to filter on, so no items are
                    // listed and only CheckIsHaveItem runs.
                    if (bar.MarchBarInfo == null)
                    {
                        break;
                    }
                    property = new Hashtable();
                    // March items are filtered by march id and march type rather than by queue
                    // type and bar id.
                    property.Add("march_id", bar.MarchBarInfo.marchID);
                    property.Add("march_type", (int)bar.MarchBarInfo.MType);
                    strProperty = JsonMapper.Serialize(property);

                    if (bar.MarchBarInfo.MType == march_Type.resource_stay)
                    {
                        ItemMgr.Instance.GetItemObjList("collection_speed", ItemGrid, strProperty);
                    }
                    else
                    {
                        ItemMgr.Instance.GetItemObjList("march_time", ItemGrid, strProperty);
                    }
                }
                break;
        }
        // Runs for every queue type, including those with no case above, so an empty grid can
        // still get its hint.
        CheckIsHaveItem();
    }

    private void PrepareItemPanelOnlyUse(SpeedUIDataOnlyUse info)
    {
        Hashtable property = null;
        string strProperty = string.Empty;
        // Only an exact empty string is replaced with "{}"; a null parameter is passed on
        // unchanged.
        string tmpProperty = info.itemParm == string.Empty ? "{}" : info.itemParm;
        // When the list comes back empty the hint is shown here at offset -80, and for "res_7"
        // CheckIsHaveItem shows it again later at -150.
        if (ItemMgr.Instance.GetItemObjList(info.itemType, ItemGrid, tmpProperty).Count <= 0)
        {
            DataMgr.Instance.whetherOpenSpacePage(0, "no_item_tips_3", true, -80);
        }
        CheckIsHaveItem();
    }

    /// <summary>
    /// Reacts only when the finished bar is the one this panel's bar displays. The technology pages
    /// are closed before this page so that OnClosePanel does not re-show the details page.
    /// </summary>
    private void BarFinishedClose(CoreEvent<BarInfo> e)
    {
        BarInfo data = e.Data;
        if (ProgressBar.Bar_Value == data)
        {
            if (UIMgr.Instance.GetPage(EUIPage.UI_Technology_Details) != null)
            {
                UIMgr.Instance.Close(EUIPage.UI_Technology_Details);
            }

            if (UIMgr.Instance.GetPage(EUIPage.UI_Technology) != null)
            {
                UIMgr.Instance.Close(EUIPage.UI_Technology);
            }
            Close_Page_Event();
        }
    }

    /// <summary>
    /// Shared by every close path. It drops the item-handle subscription, stops the bar's movement
    /// and closes the space page before closing this page. If a technology details page is still
    /// open it is shown again, and ShowAfterClosed names this page so other listeners can react.
    /// </summary>
    private void OnClosePanel(GameObject g)
    {
        ItemMgr.op_Item_Handle -= Close_Page_Event;
        if (null != ProgressBar)
        {
            ProgressBar.StopMoveBar();
        }
        DataMgr.Instance.CloseSpacePage();
        if (UIMgr.Instance.GetPage(EUIPage.UI_Technology_Details) != null)
        {
            UIMgr.Instance.Show(EUIPage.UI_Technology_Details);
        }
        EventMgr.Instance.DispatchEvent<EUIPage>(new CoreEvent<EUIPage>(ECoreEventType.ShowAfterClosed, EUIPage.UI_SpeedUp));
        Close();
    }

    private void Close_Page_Event()
    {
        // Supplies this page's own object only to match the button-handler signature; the argument
        // is not used.
        OnClosePanel(gameObject);
    }

	/// <summary>
	/// The event data carries a queue type as an int; the bar is refreshed only for its own type,
	/// so updates for other queues are ignored.
	/// </summary>
	private void OnRefreshProgressBar(CoreEvent<int> e)
    {
        if (ProgressBar == null || ProgressBar.Bar_Value == null)
            return;
        int data = e.Data;
        if ((int)ProgressBar.Bar_Value.Type == data)
        {
            ProgressBar.RefreshMove(false);
        }
    }

    /// <summary>
    /// Schedules a check 0.01 seconds later instead of checking at once. The check does nothing if
    /// the grid is gone, already has children, or no panel data is set; otherwise it shows a hint
    /// chosen by mode and type. Every path in the callback returns false.
    /// </summary>
    private void CheckIsHaveItem()
	{
        TimerMgr.Instance.AddTimer(() =>
        {
            if (null == this.ItemGrid)
            {
                return false;
            }
            if (this.ItemGrid.transform.childCount > 0)
            {
                return false;
            }
            if (null == uiData)
            {
                return false;
            }
            if (uiData.Type == SpeedUIDataType.OnlyUse)
            {
                SpeedUIDataOnlyUse data = uiData as SpeedUIDataOnlyUse;
                if (string.IsNullOrEmpty(data.itemType))
                {
                    return false;
                }
                switch (data.itemType)
                {
                    // Among item-only types, only "res_7" gets a hint here; "march_back",
                    // "vip_point" and any other type show nothing.
                    case "res_7":
                        DataMgr.Instance.whetherOpenSpacePage(0, "no_item_tips_3", true, -150);
                        break;
                    case "march_back":
                        break;
                    case "vip_point":
                        break;
                }
            }
            else if (uiData.Type == SpeedUIDataType.WithBarInfo)
            {
                SpeedUIDataWithBarInfo data = uiData as SpeedUIDataWithBarInfo;
                if (data.barData == null)
                {
                    return false;
                }
                BarInfo bar = data.barData;
                switch (bar.Type)
                {
                    case TimeQueueType.Daily_Task_Speed_Up:
                    case TimeQueueType.League_Task_Speed_Up:
                    case TimeQueueType.Vip_Task_Speed_Up:
                    case TimeQueueType.Building:
                    case TimeQueueType.Develop:
                    case TimeQueueType.Troop:
                    case TimeQueueType.Trap:
                    case TimeQueueType.Equip:
                    case TimeQueueType.Recover_Troop:
                    case TimeQueueType.Recover_Trap:
                    case TimeQueueType.March:
                        // Recruit_Army uses a different hint key, and Delete_Build and Vip_Exp are
                        // not listed, so they get no hint from this check.
                        DataMgr.Instance.whetherOpenSpacePage(0, "no_item_tips_1", true, -150);
                        break;
                    case TimeQueueType.Recruit_Army:
                        DataMgr.Instance.whetherOpenSpacePage(0, "no_item_tips_2", true, -150);
                        break;
                }
            }
            return false;
        }, 0.01f);
    }

    /// <summary>
    /// Shows the second bar in place of the first, labelled with the current VIP level and the next
    /// level. At level 18 the right label is hidden, the total comes from level 17's config row,
    /// and the label shows only the points. Below 18 it reads points/total. The slider fill is
    /// points divided by total, so 500 of 1000 gives 0.5.
    /// </summary>
    private void UpdateVipInfo()
    {
        bar1.gameObject.SetActive(false);
        bar2.gameObject.SetActive(true);
        UISlider slider = getElement<UISlider>(bar2, "ProgressBar");
        barTextLeft.text = string.Format("VIP{0}", DataMgr.Instance.UserData.VIPLv);
        if (DataMgr.Instance.UserData.VIPLv < 18)
        {
            barTextRight.text = string.Format("VIP{0}", DataMgr.Instance.UserData.VIPLv + 1);
        }
        else
        {
            barTextRight.gameObject.SetActive(false);
        }
        int vipLv = DataMgr.Instance.UserData.VIPLv;
        int totalVipPoint = int.Parse(ConfigMgr.Instance.getValue(vipLv == 18 ? vipLv - 1 : vipLv, "vip_level", "vip"));
        Log.D("UseVipPoint:{0}", DataMgr.Instance.UserData.VIPPoint);
        UILabel label = getElement<UILabel>(bar2, "ProgressBar/InfoTime");
        label.text = string.Format("{0}{1}", DataMgr.Instance.UserData.VIPPoint, DataMgr.Instance.UserData.VIPLv < 18 ? "/" + totalVipPoint : string.Empty);
        slider.value = DataMgr.Instance.UserData.VIPPoint * 1f / totalVipPoint;
    }

    /// <summary>
    /// Redraws the VIP bar only while the panel is in bar mode for the VIP experience queue.
    /// </summary>
    private void OnVipInfoChanged()
    {
        bool isBar = uiData is SpeedUIDataWithBarInfo;
        if (isBar)
        {
            SpeedUIDataWithBarInfo uiDataBar = (SpeedUIDataWithBarInfo) uiData;
            if (uiDataBar.barData.Type == TimeQueueType.Vip_Exp)
            {
                UpdateVipInfo();            
        
            }
        }
    }

    /// <summary>
    /// Applies an item's time reduction to the bar locally. It skips item-only mode, a missing bar,
    /// and march bars. If the item's effect value is at least the remaining time, nothing happens.
    /// For example, 3600 total seconds with 600 passed leaves 3000, and a 300-second item sets the
    /// remaining time to 2700.
    /// </summary>
    private void AdvanceSpeedExpression(uint itemId, int useType)
    {
        bool isBar = uiData is SpeedUIDataWithBarInfo;
        if (!isBar)
        {
            return;
        }
        SpeedUIDataWithBarInfo uiDataBar = (SpeedUIDataWithBarInfo) uiData;
        BarInfo bar = uiDataBar.barData;
        if (bar == null)
        {
            return;
        }
        if (bar.Type == TimeQueueType.March)
        {
            return;
        }

        string effectValueStr =
            ItemMgr.Instance.ItemBagTableData[itemId.ToString()]["effect_value"];
        // Items with no effect value in the bag table are ignored, which keeps int.Parse from
        // seeing an empty string.
        if (string.IsNullOrEmpty(effectValueStr))
        {
            return;
        }
        int effectValue = int.Parse(effectValueStr);

        int remainSec = bar.Seconds - bar.PassSeds;
        if (remainSec <= effectValue)
        {
            return;
        }
        // A useType of 2 is paid for in gold: the shop price is checked against the stored gold
        // and subtracted, and the bar is left unchanged if the gold is too low.
        if (useType == 2)
        {
            long needGold = long.Parse(ItemMgr.Instance.ItemShopTableData[itemId.ToString()]["pricegold"]);
            if (DataMgr.Instance.UserData.Gold < needGold)
            {
                return;
            }
            // The new gold total is cast to int before storing, and the change is broadcast so
            // gold labels such as ShowGold update.
            DataMgr.Instance.UpdateUserGold((int)(DataMgr.Instance.UserData.Gold - needGold));
            UIMgr.Instance.BroadcastGoldToUI();
        }
        DataMgr.Instance.InternalChangeTimeEffect(bar.CGuID, bar.Type, bar.BarID, bar.Seconds - bar.PassSeds - effectValue);
        // A useType of 1 comes from the bag, so the item's remaining count is broadcast after the
        // time change.
        if (useType == 1)
        {
            EventSysteam.RaiseNotifyItemUpdata(itemId,
                ItemMgr.Instance.GetHaveCountByItemID_Bag(itemId));
        }
    }

    /// <summary>
    /// Clones the free-finish template into the grid and picks its mode from the remaining seconds.
    /// Mode 1 applies when the remaining time is within AdvanceFinishTime, mode 2 within one day,
    /// and mode 3 beyond that. Mode 0 is used instead when the player is in a league and help has
    /// not been applied. For example, 5000 seconds remaining with AdvanceFinishTime at 300 gives
    /// mode 2.
    /// </summary>
    private void CreatFreeCDItemOnThisUI(BarInfo bar)
    {
        GameObject item = UnityEngine.Object.Instantiate(m_tofinashItem.gameObject) as GameObject;
        // Reparented with a zero local position and unit scale so the clone sits in the grid's
        // layout space.
        item.transform.parent = this.ItemGrid.transform;
        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;
        FreetoFinashItem freeCDItem = item.GetComponent<FreetoFinashItem>();
        BarInfo barInfo = bar;
        if (DataMgr.Instance.LeagueData.SelfLeagueID != 0)
        {
            if (barInfo.isHelpApplyed)
            {
                if (barInfo.Seconds - barInfo.PassSeds <= DataMgr.Instance.AdvanceFinishTime)
                {
                    freeCDItem.InstItemInfo(1, barInfo);
                }
                else if (barInfo.Seconds - barInfo.PassSeds <= this.daySec)
                {
                    freeCDItem.InstItemInfo(2, barInfo);
                }
                else
                {
                    freeCDItem.InstItemInfo(3, barInfo);
                }
            }
            else
            {
                freeCDItem.InstItemInfo(0, barInfo);
            }

        }
        else
        {
            if (barInfo.Seconds - barInfo.PassSeds <= DataMgr.Instance.AdvanceFinishTime)
            {
                freeCDItem.InstItemInfo(1, barInfo);
            }
            else if (barInfo.Seconds - barInfo.PassSeds <= this.daySec)
            {
                freeCDItem.InstItemInfo(2, barInfo);
            }
            else
            {
                freeCDItem.InstItemInfo(3, barInfo);
            }
        }

    }

    /// <summary>
    /// A service switch closes the page whatever the event data is.
    /// </summary>
    private void ConnectLogic(CoreEvent<int> e)
    {
        Close_Page_Event();
    }
}
