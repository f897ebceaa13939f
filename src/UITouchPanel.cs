/*
 * Shows the tap popup for a city building, a world-map point or an alliance building. Open loads
 * the TouchPanelUI prefab, then fillContent picks the current scene's camera and passes the tapped
 * object's data to one of three Show methods. Those methods fill a bottom info block and build a
 * list of button clones from config tables. ShowPopup then pins the popup over the tapped object
 * in screen space, and FinishToShowBtns pans the camera when the popup lies outside the allowed
 * rectangle and tweens the buttons into a fan. World-map taps also store the selection in
 * DataMgr.Instance.CSPointInfo and CSmarchInfo, and the click handlers later read the target from
 * there rather than from this panel's fields. While open, the panel follows its anchor on
 * UI_RefreshAllPopupUI events and asks UIMgr to close it once it drifts too far past the allowed
 * area.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Plugins.Options;

public class UITouchPanel : UIBase
{
    /// <summary>
    /// Name of the prefab that Open asks AssetsMgr to load from the ui.ab bundle; the load result
    /// arrives in onLoadRes.
    /// </summary>
    readonly string UIAssetName = "TouchPanelUI";
    [SerializeField]
    int radius = 150;
    [SerializeField]
    int totalRad = 155;
    [SerializeField]
    float scale = 1.2f;
	/// <summary>
	/// Blocker child named Block. It stays active while the button fan animates, and it is hidden
	/// by EnableButtonCollider after the last tween reports in, or straight away in
	/// FinishToShowBtns when no buttons were created.
	/// </summary>
	GameObject TouchPanel;
	/// <summary>
	/// Popup child that holds the bottom info blocks and the fan. Its localPosition is the value
	/// compared against the four bounds, both to decide a camera pan and to decide closing.
	/// </summary>
	GameObject PopupWindow;
	/// <summary>
	/// Parent that FinishToShowBtns attaches the button clones to. Show_Guide_On_Btn also searches
	/// its children by button id.
	/// </summary>
	GameObject BtnRoot;
    /// <summary>
    /// Template button. AddBtn writes an icon and a title onto it and then clones it. The template
    /// itself is never added to BtnList and is never tweened.
    /// </summary>
    GameObject BtnItem;
    UILabel BtnItemInfo;
    /// <summary>
    /// Clones created for this open, kept in the order the config slots produced them. That order
    /// decides each button's fan slot, and EnableButtonCollider waits for as many tween callbacks
    /// as this list holds.
    /// </summary>
    List<GameObject> BtnList = new List<GameObject>();

    /// <summary>
    /// Popup width in UI units, used by Get_X_Min and Get_X_Max. Integer division halves it to 181.
    /// </summary>
    int  m_UI_Weight = 362;
    /// <summary>
    /// Height reserved at the top by Get_Y_Max for the popup together with its raised fan.
    /// </summary>
    int m_UI_Max_Height = 238;
    /// <summary>
    /// Height reserved at the bottom by Get_Y_Min for the name label alone.
    /// </summary>
    int m_UI_Min_Height = 71;
    /// <summary>
    /// Screen margins in UI units. R and L narrow the x range from the right and left edges, and U
    /// and D narrow the y range from the top and bottom.
    /// </summary>
    int m_Off_Pos_R = 60;
    int m_Off_Pos_L = 80;
    int m_Off_Pos_U = 210;
    int m_Off_Pos_D = 282;

    /// <summary>
    /// Corner marker transforms that InitFields places at the allowed rectangle's corners.
    /// camera_move_pos_X projects them through the UI camera into world space.
    /// </summary>
    Transform m_Pos_Min;
    Transform m_Pos_Max;
    /// <summary>
    /// Allowed range for the popup's localPosition in UI units. The range is filled once per open
    /// and read by UI_PosX_is_Legal and Update_Popup_Position.
    /// </summary>
    float m_X_Min_Pos;
    float m_X_Max_Pos;
    float m_Y_Min_Pos;
    float m_Y_Max_Pos;
    /// <summary>
    /// Scene camera chosen in fillContent. ShowPopup and Update_Popup_Position project m_Target_GO
    /// through it, and camera_move_pos_X reads its position and pitch.
    /// </summary>
    Camera m_camera;
    /// <summary>
    /// Ground-plane height that camera_move_pos_X subtracts from the camera's height when it
    /// measures the view-ray depth.
    /// </summary>
    float m_camera_posY;
    /// <summary>
    /// World point the popup is pinned to. ShowPopup chooses it once, and Update_Popup_Position
    /// keeps projecting it as the camera moves.
    /// </summary>
    Vector3 m_Target_GO;
    /// <summary>
    /// Set by ShowWildPopup when the tapped object is tagged MarchArmy. Update_Popup_Position reads
    /// it to stop following, and the view case in SetMaplandBtns reads it to filter hero marches.
    /// </summary>
    bool Targert_is_MarchArmy = false;
    /// <summary>
    /// Gate for the off-screen close check. Only Set_UI_Opend_State sets it to true.
    /// </summary>
    bool is_UI_Opend = false;

    // build
    GameObject Bottom_Build;
	UILabel bm_Build_Name;
	UILabel bm_Build_Lv;
	
	// empty
	GameObject Bottom_Empt;
	UILabel bmEmp_Name;
	UILabel bmEmp_Pos;

 	// city
 	GameObject Bottom_City;
	UILabel bmCity_UserName;
	UILabel bmCity_CityName;
	UIGrid bmCity_AGrid;
	GameObject bmCity_AItem;
	UISprite bmCity_Spr_Magic;
		
	// resource
	GameObject Bottom_Res;
	GameObject bmRes_PInfo;
	UILabel bmRes_PName;
	UILabel bmRes_ResName;
	UILabel bmRes_ResNum;
	UISprite bmRes_Pic;
	UILabel bmRes_Pos;
		
	// boss
	GameObject Bottom_Boss;
	UILabel bmBoss_Name;
	UILabel bmBoss_Pos;
		
	// gothic
	GameObject Bottom_Goth;
	UILabel bmGo_Lv;
	GameObject bmGo_Avoid;
	UILabel bmGo_AvTime;
	
	/// <summary>
	/// March type that the occupation handler passes to march preparation. PointType_KongDi and
	/// PointType_Relic set station_go, and ResoureType_nongtian sets resource_go. The other point
	/// handlers do not assign it.
	/// </summary>
	march_Type csmarchType;
	/// <summary>
	/// Amount that Udate_resNum subtracts each second, taken from the most recent Update_Res_Num
	/// payload.
	/// </summary>
	float ResCollectSpeed = 0;
	/// <summary>
	/// Number of button tweens in the current fan that have finished. EnableButtonCollider
	/// increments it and resets it to 0 once all buttons are enabled.
	/// </summary>
	int counter;

    #region Tip Event
    /// <summary>
    /// 返回
    /// </summary>
    public override void ClickReturnBack()
    {
        // The return press closes the panel only when IsMax() is true. Otherwise it does nothing
        // here.
        if (!this.IsMax()) return;
        this.Close();
    }

    #endregion

    #region Stand Event

    public string btnkey { get; set; }

    #endregion

    public UITouchPanel()
    {
    }

    /// <summary>
    /// Opens through the base class with the tap data and then requests the TouchPanelUI prefab.
    /// Loading continues in onLoadRes.
    /// </summary>
    public override void Open(UIData uidata, object data = null)
    {
		base.Open(uidata, data);
		AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    /// <summary>
    /// Load callback for the request made in Open. All handling is left to the base class.
    /// </summary>
    protected override void onLoadRes(List<GameObject> gos)
    {
        base.onLoadRes(gos);
    }

    /// <summary>
    /// Subscribes to three events: resource count updates for the resource block, popup refreshes
    /// after the camera moves, and guide highlight requests for a named button. removeEventListener
    /// drops the same handlers with the same payload types, so the two methods must be changed
    /// together.
    /// </summary>
    protected override void addEventListener()
    {
		EventMgr.Instance.AddEventListener<PointInfo>((int)ECoreEventType.City_LandEmpty_UpdateResNum, OnUpdate_Res_Num);
		EventMgr.Instance.AddEventListener<bool>((int)ECoreEventType.UI_RefreshAllPopupUI, Update_Popup_Position);
        EventMgr.Instance.AddEventListener<string>((int)ECoreEventType.EID_TouchPanel_Show_Guide, Show_Guide_On_Btn);
	}

    /// <summary>
    /// Builds the popup for the current scene. InitFields runs first, because the Show methods and
    /// the bound checks need the child references and the screen rectangle it computes.
    /// </summary>
    protected override void fillContent()
    {
		InitFields();

		switch (SceneMgr.Instance.Cur_Scene) {
		    // m_Data is cast with as, so data of the wrong type arrives as null. The city path
		    // then returns without closing, while the kingdom and alliance paths close the panel.
		    case Scene_Type.Scene_City:
				m_camera = CitySceneMgr.Instance.MainCamera; 
				ShowCityPopup(m_Data as GridInfo);
				break;

		    case Scene_Type.Scene_KingDom:
				m_camera = KindomSceneMgr.Instance.KingdomCamera;
				// Set before ShowWildPopup runs, because ShowPopup can start a camera pan at once
				// and camera_move_pos_X reads this height.
				m_camera_posY = 150.5f;
				ShowWildPopup(m_Data as PointInfo);
				break;

            case Scene_Type.Scene_Alliance:
			    m_camera = AllianceSceneMgr.Instance.m_AllianCamera;
                ShowAlliancePopup(m_Data as GridInfo);
				break;	
		}
    }

    protected override void handleLanguage()
    {
        
    }

    /// <summary>
    /// Mirrors addEventListener. Each removal uses the same event id, payload type and handler as
    /// its registration.
    /// </summary>
    protected override void removeEventListener()
    {
		EventMgr.Instance.RemoveEventListener<PointInfo>((int)ECoreEventType.City_LandEmpty_UpdateResNum, OnUpdate_Res_Num);
		EventMgr.Instance.RemoveEventListener<bool>((int)ECoreEventType.UI_RefreshAllPopupUI, Update_Popup_Position);
        EventMgr.Instance.RemoveEventListener<string>((int)ECoreEventType.EID_TouchPanel_Show_Guide, Show_Guide_On_Btn);
    }

    protected override void afterFillContent()
    {
        
    }

    public override void Dispose()
    {
        base.Dispose();
        // The shared open flag is reset here, because an early close may never have set it back.
        UIMgr.Instance.isTouchPanelOpen = false;
    }

    /// <summary>
    /// Resolves the panel's fixed children by path and fixes the allowed rectangle for this open.
    /// It must run before any Show method, since those use PopupWindow, BtnItem and the bounds.
    /// </summary>
    void InitFields()
    {
		TouchPanel = 	    getChild("Block").gameObject;
		PopupWindow = 	    getChild("Popup").gameObject;
		m_Pos_Min = 		getChild("Pos_Min");
		m_Pos_Max = 		getChild("Pos_Max");
		
		BtnRoot = 		    getChild("Popup/BtnRoot").gameObject;
        BtnItem = 			getChild("Btn_Item").gameObject;
        BtnItemInfo = 	    getElement<UILabel>("Btn_Item/lbl_Name");

        // The bounds are computed once per open and written into the two marker transforms.
        // camera_move_pos_X reads those markers back to find the world rectangle.
        m_X_Min_Pos = Get_X_Min();
        m_X_Max_Pos = Get_X_Max();
        m_Y_Min_Pos = Get_Y_Min();
        m_Y_Max_Pos = Get_Y_Max();

        m_Pos_Min.localPosition = new Vector3(m_X_Min_Pos, m_Y_Min_Pos, 0);
        m_Pos_Max.localPosition = new Vector3(m_X_Max_Pos, m_Y_Max_Pos, 0);
    }

    /// <summary>
    /// City tap. Builds the buttons for the tapped building and shows them. A null grid returns
    /// without closing the panel and without changing isTouchPanelOpen.
    /// </summary>
    void ShowCityPopup(GridInfo ginfo)
    {
        if (ginfo == null)
        {
            return;
        }
        InitBuildPopField();
        // When ginfo.Build is null, SetBuildPopInfo adds nothing, so ShowPopup finds no buttons
        // and closes with the error notice.
        SetBuildPopInfo(ginfo.Build);
        // The open flag records whether the popup actually showed. It is false when ShowPopup
        // closed itself because there were no buttons.
        UIMgr.Instance.isTouchPanelOpen = ShowPopup(ginfo.obj, ginfo.scale);
    }

    /// <summary>
    /// World-map tap. It records the point as the current selection, lets SetLandInfo fill the
    /// matching bottom block and buttons, and then shows the popup.
    /// </summary>
    void ShowWildPopup(PointInfo pinfo)
    {
		// A point without a scene object cannot be anchored, so the panel closes at once.
		if (pinfo == null || pinfo.obj == null){
			Close();
			return ;
		}

        // A march army tap turns off following and changes which view button is shown.
        if (pinfo.obj.tag == "MarchArmy") { Targert_is_MarchArmy = true; }
        // The previous march selection is cleared before the point handlers run, so that a march
        // from an earlier tap cannot drive the buttons here.
        DataMgr.Instance.CSmarchInfo = null;
		// CSPointInfo is assigned before SetLandInfo, because the point handlers, SetMaplandBtns
		// and later the click handlers read and write the selection through DataMgr rather than
		// through pinfo.
		DataMgr.Instance.CSPointInfo = pinfo;
        SetLandInfo(pinfo);
		// Terrain passes isshan as true so it can open with no buttons. isKingDom is always true
		// on this path, and pinfo is passed so a march can move the anchor.
		UIMgr.Instance.isTouchPanelOpen = ShowPopup(pinfo.obj,pinfo.scale, pinfo.Ptype == PointType.type_terrain, true, pinfo);
    }

    /// <summary>
    /// Alliance-scene tap. Unlike the city path, a null grid closes the panel.
    /// </summary>
    void ShowAlliancePopup(GridInfo ginfo)
    {
        if (ginfo == null)
        {
            Close();
            return;
        }

        // Alliance buildings reuse the city's bm_Build block, so its fields come from
        // InitBuildPopField as well.
        InitBuildPopField();
        SetAlliancePopInfo(ginfo.Build);
        UIMgr.Instance.isTouchPanelOpen = ShowPopup(ginfo.obj, ginfo.scale);
    }

    void InitBuildPopField()
    {
        Bottom_Build = getChild("Popup/bm_Build").gameObject;
        bm_Build_Name = getElement<UILabel>("Popup/bm_Build/lbl_Name");
        bm_Build_Lv = getElement<UILabel>("Popup/bm_Build/lbl_Lv");
    }

    /// <summary>
    /// Fills the building block and the button list for a city building. The city_building row for
    /// the build id gives the building type, level and name key. The type then selects a
    /// city_building_button row that lists up to five buttons, each with a level range.
    /// </summary>
    void SetBuildPopInfo(CityBuildInfo bInfo)
    {
        if (bInfo == null)
            return;

        // dic must be non-null, since its buildingtype, level and key_name entries are indexed
        // below without checks.
        var dic = ConfigMgr.Instance.getLine(bInfo.BuildID, "city_building");

        Dictionary<string, string> buttonlist = null;

        EventDelegate btnEvent = null;
        // The config path runs when State is 0 or any value other than creating. The else branch
        // is reached only for the creating state when that state is not 0.
        if (bInfo.State == 0
            || bInfo.State != buildState.creating)
        {
            string buildingtype = dic["buildingtype"];
            // A null row adds no buttons, so ShowPopup will close with the error notice.
            buttonlist = ConfigMgr.Instance.getLine(buildingtype, "city_building_button");

            if (buttonlist != null)
            {
                int maxValue;
                int minValue;
                string iconStr;
                string btnNameStr;
                string btnKeyStr;

                // python value get
                for (int i = 0; i < 5; i++)
                {
                    maxValue = 0;

                    // A slot applies only when the building level lies within [min_levelN,
                    // max_levelN]. A value that fails to parse becomes 0. Example: with min 1 and
                    // max 10, a level-12 building skips that slot.
                    int.TryParse(buttonlist[string.Format("min_level{0}", i + 1)], out minValue);
                    int.TryParse(buttonlist[string.Format("max_level{0}", i + 1)], out maxValue);

                    if (minValue > bInfo.BuildLv || bInfo.BuildLv > maxValue)
                        continue;

                    // Each slot reads its name, text key and icon. These keys must exist for slots
                    // 1 to 5, because the Dictionary indexer throws KeyNotFoundException when a
                    // key is missing.
                    btnNameStr = buttonlist[string.Format("button{0}", i + 1)];
                    btnKeyStr = buttonlist[string.Format("key_button{0}", i + 1)];
                    iconStr = buttonlist[string.Format("icon{0}", i + 1)];

                    // Each case pairs the slot with a click handler. Handlers given as a
                    // method-name string are bound by that name through NGUI's EventDelegate, so
                    // each string must match a method of this class.
                    switch (btnNameStr)
                    {
                        // buildingtype is parsed as an int to look up the type's maximum level. A
                        // non-numeric config value throws FormatException at that point.
                        case "upgrade":
                            // Upgrade is offered only when the building is idle and not above the
                            // configured maximum level for its type.
                            if (bInfo.State == 0 && bInfo.BuildLv <= ConfigMgr.Instance.GetBuildMaxLv((BuildingType)int.Parse(buildingtype)))
                            {
                                btnEvent = new EventDelegate(this, "BtnItemShowBuildPan");
                                AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                            }

                            // Besides upgrade, a building in the destroy state gets the speed-up
                            // for demolition, and any other non-idle state gets the speed-up for
                            // building.
                            if (bInfo.State == buildState.destroy)
                            {
                                btnEvent = new EventDelegate(this, "BtnItemSpeedUp_Delete_Build");
                                // The speed-up buttons use the slot's button name as their sprite,
                                // the fixed text key 25 and the id speedUp. Guide lookups
                                // therefore find them under speedUp, not under upgrade.
                                AddBtn(btnNameStr, I18N.T("25"), btnEvent, "speedUp");
                            }
                            else if ((int)bInfo.State != 0)
                            {
                                btnEvent = new EventDelegate(this, "BtnItemSpeedUp_City");
                                AddBtn(btnNameStr, I18N.T("25"), btnEvent, "speedUp");
                            }
                            break;

                        case "city_info":
                            btnEvent = new EventDelegate(this, "city_infoFunc");
                            AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                            break;

                        case "view_output":
                            btnEvent = new EventDelegate(this, "BtnItemShowCheckPan");
                            AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                            break;

                        case "research":
                            btnEvent = new EventDelegate(this, "BtnItemShowTechPan");
                            AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                            break;

                        case "policy":
                            // The lambda cases send their request or open their page on click.
                            // Unlike the named handlers in this switch, they do not close the
                            // touch panel.
                            btnEvent = new EventDelegate(() =>
                            {
                                SystemDataMgr.Instance.System_Info_Request(OpenSystemType.Research);
                            });
                            AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                            break;

                        case "reform":
                            btnEvent = new EventDelegate(() =>
                            {
                                SystemDataMgr.Instance.System_Info_Request(OpenSystemType.System);
                            });
                            AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                            break;

                        case "holy":
                            btnEvent = new EventDelegate(() =>
                            {
                                // The worship request targets the current castle,
                                // DataMgr.CCastleGuid, not a castle taken from the tap.
                                RelicsDataMgr.Instance.GetCityRelicWorshipRequest(DataMgr.CCastleGuid);
                            });
                            AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                            break;

                        case "hearsay":
                            btnEvent = new EventDelegate(() =>
                            {
                                RelicsDataMgr.Instance.GetRelicLegendInfo();
                            });
                            AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                            break;

                        case "train":
                            btnEvent = new EventDelegate(this, "BtnItemShowTrainPan");
                            AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                            break;

                        case "trap":
                            btnEvent = new EventDelegate(this, "BtnItemShowTrapPan");
                            AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                            break;

                        case "heal":
                            btnEvent = new EventDelegate(this, "BtnItemShowTreatPan");
                            AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                            break;

                        case "view_spell":
                            btnEvent = new EventDelegate(this, "BtnItemShowUIMagicCards");
                            AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                            break;

                        case "magic_power":
                            btnEvent = new EventDelegate(this, "BtnItemShowUIMagicExp");
                            AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                            break;

                        case "view_def":
                            btnEvent = new EventDelegate(this, "BtnItemShowCheckPan");
                            AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                            break;

                        case "xiufuxianjing":
                            btnEvent = new EventDelegate(() =>
                            {
                                UIMgr.Instance.Open(EUIPage.UI_TreatArmy, TreatType.Trap);
                            });
                            AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                            break;

                        case "hero":
                            btnEvent = new EventDelegate(this, "BtnItemShowUIHero");
                            AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                            break;

                        case "hero_job":
                            btnEvent = new EventDelegate(this, "BtnItemShowUIHeroJob");
                            AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                            break;

                        case "explore":
                            btnEvent = new EventDelegate(this, "BtnItemShowUIExplor");
                            AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                            break;

                        case "embassy":
                            btnEvent = new EventDelegate(this, "BtnItemShowUIEmbassy");
                            AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                            break;
                        case "magic_box":
                            btnEvent = new EventDelegate(this, "Btn_Open_MagicCards_Treasure");
                            AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                            break;

                        case "ForgeWarehouse":
                            btnEvent = new EventDelegate(() =>
                            {
                                UIMgr.Instance.Open(EUIPage.UI_Forge_Warehouse);
                            });
                            AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                            break;

                        case "ForgeEquip":
                            btnEvent = new EventDelegate(() =>
                            {
                                UIMgr.Instance.Open(EUIPage.UI_Equip_Forge);
                            });
                            AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                            break;
                        case "sign_in":
                            btnEvent = new EventDelegate(() =>
                            {
                                NetMgr.Instance.UIMsgActivity.Activity_Sign_Info_request((int)DailyOpenSystemType.SignIn);
                            });
                            AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                            break;
                        case "target":
                            // While the seven-day activity is closed, break leaves this slot
                            // without a button.
                            if(SevenDayData.Instance.IsOpenActivity == false)
                            {
                                break;
                            }
                            btnEvent = new EventDelegate(() =>
                            {
                                SevenDayData.Instance.OpenSevenDayAward();
                            });
                            AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                            break;
                        case "build_captive":
                            btnEvent = new EventDelegate(this, "Btn_Open_Prison");
                            AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        else
        {
            // This branch offers the building speed-up alone, using the upgrade sprite and without
            // reading any button config.
            btnEvent = new EventDelegate(this, "BtnItemSpeedUp_City");
            AddBtn("upgrade", I18N.T("25"), btnEvent, "speedUp");
        }

        // Unlike the alliance label, the shown level comes from the config row rather than from
        // bInfo.BuildLv. int.Parse throws if the row's level is not numeric.
        int lvValue = int.Parse(dic["level"]);

        // While a building is updating or being created, the label shows one level lower than the
        // config row's level.
        if (bInfo.State == buildState.updating || bInfo.State == buildState.creating)
            lvValue--;

        // Example: a name key that translates to Barracks with row level 5 in the updating state
        // shows Barracks Lv.4.
        bm_Build_Name.text = string.Format("{0} Lv.{1}", I18N.T(dic["key_name"]), lvValue.ToString());
        Bottom_Build.SetActive(true);
    }

    /// <summary>
    /// Fills the shared building block for an alliance building. The button row in
    /// union_building_button is keyed by the build id itself, and all four slots are read without
    /// any level range check.
    /// </summary>
    void SetAlliancePopInfo(CityBuildInfo bInfo)
    {
        if (bInfo == null)
            return;

        Dictionary<string, string> buttonlist = null;
        string iconStr;
        string btnNameStr;
        string btnKeyStr;

        EventDelegate btnEvent = null;
        buttonlist = ConfigMgr.Instance.getLine(bInfo.BuildID, "union_building_button");

        if (buttonlist != null)
        {
            // python value get
            for (int i = 0; i < 4; i++)
            {
                // Slots 1 to 4 must each define button, key_button and icon. A name that matches
                // no case falls to default and adds nothing.
                btnNameStr = buttonlist[string.Format("button{0}", i + 1)];
                btnKeyStr = buttonlist[string.Format("key_button{0}", i + 1)];
                iconStr = buttonlist[string.Format("icon{0}", i + 1)];

                switch (btnNameStr)
                {
                    case "union_details":
                        btnEvent = new EventDelegate(this, "Btn_union_details");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;

                    case "union_build_manage":
                        btnEvent = new EventDelegate(this, "Btn_union_build_manage");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;

                    case "union_signin":
                        // union_signin, union_gift, union_adventure, union_tuangou,
                        // union_meterial, union_comment and union_message all route to
                        // GoNeng_Tishi, which shows a notice dialog and closes.
                        btnEvent = new EventDelegate(this, "GoNeng_Tishi");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;

                    case "union_gift":
                        btnEvent = new EventDelegate(this, "GoNeng_Tishi");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;

                    case "union_adventure":
                        btnEvent = new EventDelegate(this, "GoNeng_Tishi");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;

                    case "union_quest":
                        btnEvent = new EventDelegate(this, "Bnt_Union_Task");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;

                    case "union_donate_troops":
                        // Like the city lambdas, this handler and the union_hire_troops handler
                        // leave the touch panel open.
                        btnEvent = new EventDelegate(() =>
                        {
                            UIMgr.Instance.Open(EUIPage.UI_Alliance_Donate);
                        });
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;
                    case "union_hire_troops":
                        btnEvent = new EventDelegate(() =>
                        {
                            AllianceBarracksData.Instance.Send_Barracks_Request();
                        });
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;
                    case "union_log":
                        btnEvent = new EventDelegate(this, "Bnt_Union_Donate_Statistics");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;

                    case "union_shop":
                        btnEvent = new EventDelegate(this, "OpenAllShop");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;

                    case "union_tuangou":
                        btnEvent = new EventDelegate(this, "GoNeng_Tishi");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;

                    case "union_research":
                        btnEvent = new EventDelegate(this, "Btn_Union_Technology");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;

                    case "union_war_event":
                        btnEvent = new EventDelegate(this, "Bnt_Alliance_War");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;

                    case "union_relation":
                        btnEvent = new EventDelegate(this, "Bnt_Alliance_Relation");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;

                    case "union_meterial":
                        btnEvent = new EventDelegate(this, "GoNeng_Tishi");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;

                    case "union_resource":
                        btnEvent = new EventDelegate(this, "Bnt_Union_Res_Situation");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;

                    case "union_donate_res":
                        btnEvent = new EventDelegate(this, "Bnt_Union_Donate_Res");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;

                    case "union_donate_treasure":
                        btnEvent = new EventDelegate(this, "Bnt_Union_Donate_Item");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;

                    case "union_comment":
                        btnEvent = new EventDelegate(this, "GoNeng_Tishi");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;

                    case "union_message":
                        btnEvent = new EventDelegate(this, "GoNeng_Tishi");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;

                    default:
                        break;
                }
            }
        }

        // The alliance label reads its name key from the same button row, so that row must exist.
        bm_Build_Name.text = string.Format("{0} Lv.{1}", I18N.T(buttonlist["key_name"]), bInfo.BuildLv);
        Bottom_Build.SetActive(true);
    }

    /// <summary>
    /// Creates one button from the template. It sets the sprite and title, clones the template,
    /// names the clone, binds the click and appends the clone. The clone is not parented or
    /// positioned here; FinishToShowBtns does that.
    /// </summary>
    void AddBtn(string pic, string title, EventDelegate btnEvent, string btnID)
    {
        // The template's sprite and label are set before it is cloned, so each clone inherits this
        // icon and title. The template is reused, which means its last values remain on it.
        var sprite = BtnItem.GetComponent<UISprite>();
        if (sprite != null)
        {
            sprite.spriteName = pic;
            // MakePixelPerfect resizes the sprite to the new icon's native size, so the clone made
            // next carries that size.
            sprite.MakePixelPerfect();
        }

        BtnItemInfo.text = title;

        GameObject btn = GameObject.Instantiate(BtnItem) as GameObject;
        // The clone is named after the button id so that Show_Guide_On_Btn can find it with
        // BtnRoot.transform.Find.
        btn.name = btnID;
        btn.GetComponent<UIButton>().onClick.Add(btnEvent);
        // The append order follows the config slot order, and it decides the fan position in
        // FinishToShowBtns.
        BtnList.Add(btn);
    }

    /// <summary>
    /// Pins the popup over the tapped object and starts the button animation. It returns false
    /// after closing when there is nothing to show, and the callers store the result in
    /// isTouchPanelOpen.
    /// </summary>
    bool ShowPopup(GameObject obj, float scale, bool isshan = false, bool isKingDom = false, PointInfo pinfo = null)
    {
        // With no buttons, only a terrain tile may still open, to show its label. Any other case
        // shows an error notice and closes, and the false result keeps isTouchPanelOpen off.
        if (BtnList.Count == 0 && isshan == false)
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("city_interior_error"));
            Close();
            return false;
        }

        if (obj.name == "land30")
        {
            // land30 is anchored at a fixed height of -18, shifted 2 units along x, so that the
            // popup sits on that tile's visual centre rather than at its pivot.
            m_Target_GO = new Vector3(obj.transform.position.x + 2,-18,obj.transform.position.z);
        }else if (isKingDom == false) {
            
            m_Target_GO = new Vector3(obj.transform.position.x, obj.transform.position.y, obj.transform.position.z); 
        } else {
	
            m_Target_GO = new Vector3(obj.transform.position.x, obj.transform.position.y, obj.transform.position.z);
        }
        
        if (pinfo != null && pinfo.Ptype == PointType.type_march) {
            // March popups anchor 8 units behind the army on z, using pinfo.obj. This overrides
            // the anchor chosen above.
            m_Target_GO = new Vector3(pinfo.obj.transform.position.x, pinfo.obj.transform.position.y, pinfo.obj.transform.position.z - 8);
        }
        //转换标题框到目标相同大小、位置
        PopupWindow.transform.localScale = new Vector3(scale, scale, 1);
        // GetScreenPos projects the world anchor through the scene camera into the popup's local
        // space. That position is what UI_PosX_is_Legal checks straight after.
        PopupWindow.transform.localPosition = UIUsefulTool.GetScreenPos(m_camera, m_Target_GO);
        //显示按钮
        FinishToShowBtns();
        //显示title
        PopupWindow.SetActive(true);
        // For half a second after opening, is_UI_Opend stays false. During that time
        // Update_Popup_Position does not close the popup when it goes off-screen, which leaves
        // room for the camera pan started in FinishToShowBtns.
        Invoke("Set_UI_Opend_State", 0.5f);
        return true;
    }

	/// <summary>
	/// 按钮动画结束后的处理
	/// </summary>
    void FinishToShowBtns()
    {
		//判断Tip是否超出屏幕界限，如果超出则画面移动
        Vctor2 _Vctor2 = UI_PosX_is_Legal();
		// The bounds check runs on the position ShowPopup has just set, before the buttons are
		// laid out. The pan then moves the scene so that the anchor ends up inside the allowed
		// area.
		Floats_TDB _State;
		// Vctor2 from UI_PosX_is_Legal holds -1, 0 or 1 per axis. The camera pans only when at
		// least one axis is out of bounds.
		if (_Vctor2.x != 0 || _Vctor2.y != 0 )
		{
			// camera_move_pos_X turns the per-axis state into values for the current scene's
			// camera controller.
			_State 	= camera_move_pos_X(_Vctor2);
		    if (SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_City)
		    {
			    // The city pans with MainCamMovePos at speed 5. The kingdom and alliance scenes
			    // use their drag controllers at 4.0.
			    CitySceneMgr.Instance.MainCamMovePos(_State._One, _State._Two, 5);
            }
		    else if (SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_KingDom)
		    {
		        KindomSceneMgr.Instance.m_CameraDrag.Set_Pos_Smooth(_State._One, _State._Two, 4.0f);
            }
		    else
		    {
		        AllianceSceneMgr.Instance.m_Drag_Alliance.Set_Pos_Smooth(_State._One, _State._Two, 4.0f);
            }
		}
			
        // The popup's own scale is passed to SetGridChild so that each clone gets the same size
        // factor ShowPopup gave the popup.
        float _scaleValue = PopupWindow.transform.localScale.x;

        // This local variable shadows the field of the same name. The field, not this local, is
        // what EnableButtonCollider counts.
        int counter = 0;
        TweenPosition _TweenPosition = null;
        if (BtnList.Count > 0)
        {
            List<Vector3> _List_Pos = new List<Vector3>();
            // _one_O lifts the whole fan by 115 so the buttons sit above the name label. Each
            // layout's own y values set the arc within that band.
            float _one_O = 115.0f;
            // Fixed fan layouts for one to five buttons, each mirrored about x 0. For three
            // buttons, the slots are (-117, 145), (0, 185) and (117, 145) once _one_O is added.
            if (BtnList.Count == 1)
            {
                _List_Pos.Add(new Vector3(0       , 70.0f  + _one_O     ,0));
            }
				
            else if (BtnList.Count == 2)
            {
                _List_Pos.Add(new Vector3(-74     , 57.0f  + _one_O     ,0));
                _List_Pos.Add(new Vector3(74      , 57.0f  + _one_O     ,0));
            }
				
            else if (BtnList.Count == 3)
            {
                _List_Pos.Add(new Vector3(-117    , 30.0f + _one_O     ,0));
                _List_Pos.Add(new Vector3(0       , 70.0f + _one_O     ,0));
                _List_Pos.Add(new Vector3(117     , 30.0f + _one_O     ,0));
            }
				
            else if (BtnList.Count == 4)
            {
                _List_Pos.Add(new Vector3(-152.0f , -7.0f  + _one_O    ,0));
                _List_Pos.Add(new Vector3(-62.0f  , 65.0f  + _one_O    ,0));
                _List_Pos.Add(new Vector3(62.0f   , 65.0f  + _one_O    ,0));
                _List_Pos.Add(new Vector3(152.0f  , -7.0f  + _one_O    ,0));
            }
				
            else
            {
                _List_Pos.Add(new Vector3(-152.0f , -18.0f + _one_O    ,0));
                _List_Pos.Add(new Vector3(-90.0f  , 47.0f  + _one_O    ,0));
                _List_Pos.Add(new Vector3(0.0f    , 70.0f  + _one_O    ,0));
                _List_Pos.Add(new Vector3(90.0f   , 47.0f  + _one_O    ,0));
                _List_Pos.Add(new Vector3(152.0f  , -18.0f + _one_O    ,0));
            }
				
				
            // When there are more than five buttons, the extra ones get no slot, because the
            // five-button layout is the largest one defined.
            for (int i = 0; i < BtnList.Count && i < _List_Pos.Count; i++)
            {
                _TweenPosition = BtnList[i].GetComponent<TweenPosition>();
                if (_TweenPosition != null)
                {
                    // The tween target is stored relative to BtnRoot. Subtracting its local
                    // position makes each button land on its fan slot around the popup's origin.
                    _TweenPosition.to = _List_Pos[i] - BtnRoot.transform.localPosition;
                }
                // SetGridChild attaches the clone under BtnRoot with the popup's scale. This
                // happens after the tween target is set and before the tween plays.
                UIUsefulTool.SetGridChild(BtnList[i], BtnRoot.transform, _scaleValue);
                var _UIPlayTween = BtnList[i].GetComponent<UIPlayTween>(); 
                if (_UIPlayTween != null)
                {
                    // Every button's tween reports back to EnableButtonCollider with its own
                    // GameObject once it finishes.
                    var _EventDelegate = new EventDelegate(this, "EnableButtonCollider");
                    // parameters[0] supplies the clone itself as EnableButtonCollider's GameObject
                    // argument.
                    _EventDelegate.parameters[0] = new EventDelegate.Parameter(BtnList[i], "gameObject");
                    _UIPlayTween.onFinished.Add(_EventDelegate);
                    // Play(true) runs the button's tweens forward from their start state.
                    _UIPlayTween.Play(true);
                }
            }
        } else {
            // With no buttons there are no tweens to finish, so EnableButtonCollider will never
            // hide the blocker. It is hidden here instead.
            TouchPanel.SetSafeActive(false);
        }
    }

	/// <summary>
	/// 移动相应 比例
	/// </summary>
	/// <param name="_state"></param>
	Floats_TDB camera_move_pos_X(Vctor2 _state) {
		// Returns world-space x and z pan values for the axes flagged in _state. An axis flagged 0
		// keeps 0.
		float _x = 0;
		float _z = 0;
		Vector3 _posHit = m_camera.transform.position;
		// _d is the distance along the camera's view ray down to the plane at height
		// m_camera_posY. It equals the height difference divided by cos(90 - pitch), which is the
		// same as dividing by sin(pitch). Example: 100 units above the plane at a pitch of 30
		// degrees gives 100 / cos(60) = 200. Only the kingdom scene sets m_camera_posY; the city
		// and alliance scenes keep its default of 0.
		float _d = (_posHit.y - m_camera_posY) / Mathf.Cos(Mathf.Deg2Rad * (90 - m_camera.transform.rotation.eulerAngles.x));
		
		// The popup's allowed corner markers are taken into viewport space on the UI camera and
		// then projected back into the world at depth _d. This gives the world rectangle the
		// target must stay inside.
		Vector3 _min = UIMgr.Instance.uiCamera.WorldToViewportPoint(m_Pos_Min.transform.position);
		Vector3 _max = UIMgr.Instance.uiCamera.WorldToViewportPoint(m_Pos_Max.transform.position);

		_min = m_camera.ViewportToWorldPoint(new Vector3(_min.x, _min.y, _d));
		_max = m_camera.ViewportToWorldPoint(new Vector3(_max.x, _max.y, _d));
		// _MAIN is the world point at the viewport centre at the same depth. Only the city branch
		// uses it.
		Vector3 _MAIN = m_camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, _d));

		if (SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_City)
        {
			// In the city, the pan target is the current view centre plus the amount the target
			// overshoots the marker. The extra 25 and 5 on z are tuned margins, so changing them
			// moves the resting position.
			if (_state.x < 0) {		
				// Example: view centre x 100, target x 40 and allowed left edge x 60 give _x = 100
				// + 40 - 60 = 80. The centre moves 20 units left, which puts the target on the
				// edge.
				_x = _MAIN.x + m_Target_GO.x - _min.x ;
			} else if (_state.x > 0) {
				_x = _MAIN.x + m_Target_GO.x - _max.x ;
			}

			if (_state.y < 0) {		
				_z = _MAIN.z + m_Target_GO.z - _min.z + 25;
			} else if (_state.y > 0) {
				_z = _MAIN.z + m_Target_GO.z - _max.z + 5;
			}
		} else if(SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_Alliance){//for allinace
			// The alliance and kingdom branches use the overshoot alone, without the view centre,
			// because their drag controllers take an offset rather than an absolute position. Only
			// the z margins differ between the two branches.
			if (_state.x < 0) {		
				// Example: target x 40 with left edge x 60 gives _x = -20, a 20-unit shift to the
				// left.
				_x =   m_Target_GO.x - _min.x ;
			} else if (_state.x > 0) {
				_x =   m_Target_GO.x - _max.x ;
			}
			
			if (_state.y < 0) {		
				_z =  m_Target_GO.z - _min.z + 20;
			} else if (_state.y > 0) {
				_z = m_Target_GO.z - _max.z - 2;
			}
			
		}
		else {
			if (_state.x < 0) {		
				_x =   m_Target_GO.x - _min.x ;
			} else if (_state.x > 0) {
				_x =   m_Target_GO.x - _max.x ;
			}
			
			if (_state.y < 0) {		
				_z =  m_Target_GO.z - _min.z + 5;
			} else if (_state.y > 0) {
				_z = m_Target_GO.z - _max.z - 5;
			}
		}
		// _One carries the x value and _Two the z value for the scene's camera call.
		Floats_TDB _State = new Floats_TDB(_x, _z);
		return _State;
	}

	/// <summary>
	/// 同步移动弹出框与buff框，并根据是否在屏幕显示判断是否关闭
	/// </summary>
	void Update_Popup_Position (CoreEvent<bool> e)
	{
		// A popup on a march army never follows the camera. Any other popup is moved back over its
		// world anchor each time the event fires.
		if (Targert_is_MarchArmy == false && PopupWindow != null)
		{
			// The popup is projected again from the fixed world anchor each time the refresh event
			// fires, so it tracks the object while the camera moves.
			PopupWindow.transform.localPosition = UIUsefulTool.GetScreenPos(m_camera, m_Target_GO);

            // 动画未播完前不作判定
            if (is_UI_Opend) {
                switch (SceneMgr.Instance.Cur_Scene) {
			        case Scene_Type.Scene_KingDom: 
			        case Scene_Type.Scene_Alliance: 
		                // The popup closes once it drifts more than 20 units past any bound. In
		                // the city, the vertical tolerance is 40 instead.
		                if (PopupWindow.transform.localPosition.x < m_X_Min_Pos - 20) {
		                    // Example: with m_X_Min_Pos at -379, a kingdom or alliance popup
		                    // closes once its x falls below -399.
		                    UIMgr.Instance.CloseUITouchPanel();
                        } else if (PopupWindow.transform.localPosition.x > m_X_Max_Pos + 20) {
		                    UIMgr.Instance.CloseUITouchPanel();
                        } else if (PopupWindow.transform.localPosition.y < m_Y_Min_Pos - 20) {
		                    UIMgr.Instance.CloseUITouchPanel();
                        } else if (PopupWindow.transform.localPosition.y > m_Y_Max_Pos + 20) {
		                    UIMgr.Instance.CloseUITouchPanel();
                        } 
                        break;
			        case Scene_Type.Scene_City: 	
		                if (PopupWindow.transform.localPosition.x < m_X_Min_Pos - 20) {
		                    UIMgr.Instance.CloseUITouchPanel();
                        } else if (PopupWindow.transform.localPosition.x > m_X_Max_Pos + 20) {
		                    UIMgr.Instance.CloseUITouchPanel();
                        } else if (PopupWindow.transform.localPosition.y < m_Y_Min_Pos - 40) {
		                    UIMgr.Instance.CloseUITouchPanel();
                        } else if (PopupWindow.transform.localPosition.y > m_Y_Max_Pos + 40) {
		                    UIMgr.Instance.CloseUITouchPanel();
                        } 
                        break;
                } // switch
            }
		}
	}

//************************************************************
// 野外

	void SetLandInfo(PointInfo Pinfo)
	{
		DataMgr.Instance.CSPointInfo.userName = Pinfo.userName;

        // _iCoordinate is the key the handlers use for the scene's land dictionary and for
        // DataMgr.LandBuildingInfo.
        Vctor2 _iCoordinate = new Vctor2(Pinfo.GridX, Pinfo.GridY);
		
		// Each listed type fills one bottom block and picks a config row for SetMaplandBtns. A
		// type not listed adds no buttons, so ShowPopup closes with the error notice.
		switch (Pinfo.Ptype)
		{
		case PointType.type_terrain:
			{
				PointType_Terrain(Pinfo);
			}
			break;
		case PointType.type_none:
			{
				PointType_KongDi(_iCoordinate, Pinfo);
			}
			break;
		
		case PointType.type_playercastle:
			{
				PointType_ChengBao(_iCoordinate, Pinfo);
			}
			break;

		case PointType.type_guildcastle:
			{
				PointType_Guildcastle(_iCoordinate, Pinfo);
			}
			break;
		case PointType.type_resourcepoint:
			{
				ResoureType_nongtian(_iCoordinate, Pinfo);
			}
			break;

		case PointType.type_tribecastle:
			{
				MonsterType_Manzu(_iCoordinate, Pinfo);
			}
			break;
		
		case PointType.type_monster:
			{
				MonsterType_YeGuai(_iCoordinate, Pinfo);
			}
			break;
		case PointType.type_march:
			{
				PointType_March(Pinfo);
			}
			break;
		case PointType.type_Relic:
			{
				PointType_Relic(_iCoordinate, Pinfo);
			}
			break;
		case PointType.type_MagicNet:
			{
				PointType_MagicNet(_iCoordinate, Pinfo);
			}
			break;
			
			
		default:
			break;
		}
	}
	
	/// <summary>
	/// 类型0：地形.
	/// </summary>
	void PointType_Terrain(PointInfo pinfo)
	{
		// Terrain, empty land, relics and magic net nodes all share the bm_Empt block.
		Bottom_Empt 	= getChild("Popup/bm_Empt").gameObject;
		bmEmp_Name		= getElement<UILabel>(Bottom_Empt.transform, "lbl_Name");
		bmEmp_Pos		= getElement<UILabel>(Bottom_Empt.transform, "lbl_Pos");
		
		bmEmp_Name.text = pinfo.userName;
		// The tile's name doubles as the bookmark name that OpenAddPanel reads from CSPointInfo.
		DataMgr.Instance.CSPointInfo.grid_name = pinfo.userName;
		bmEmp_Pos.text	= UIUsefulTool.FormatKXYPos(pinfo.kingid, pinfo.GridX, pinfo.GridY);
		
		Bottom_Empt.SetActive(true);
		// Row 0 of the button table. If that row yields no buttons, the terrain popup still opens,
		// because terrain passes isshan as true.
		SetMaplandBtns(0);
	}
		
	

	/// <summary>
	/// 类型1：空地.
	/// </summary>
	void PointType_KongDi(Vctor2 vec, PointInfo pinfo)
	{
		Bottom_Empt 	= getChild("Popup/bm_Empt").gameObject;
		bmEmp_Name		= getElement<UILabel>(Bottom_Empt.transform, "lbl_Name");
		bmEmp_Pos		= getElement<UILabel>(Bottom_Empt.transform, "lbl_Pos");

        bmEmp_Pos.text = UIUsefulTool.FormatKXYPos(pinfo.kingid, pinfo.GridX, pinfo.GridY);

        // Tapping the name background bookmarks the point through OpenAddPanel. The relic, node,
        // city, resource and boss blocks wire the same handler.
        setButtonClickEvent(Bottom_Empt.transform.FindChild("NameBg").GetComponent<UIButton>(), this, "OpenAddPanel");
		
	    Bottom_Empt.SetActive(true);
        // Occupation from this popup prepares a station march.
        csmarchType = march_Type.station_go;
        //判断是否是驻地行军中（自己的或敌对的）
        if (KindomSceneMgr.Instance.LandMgr_Dic_ContainKey(vec) && KindomSceneMgr.Instance.m_Kland_Dic[vec].m_UI_GO != null)
        {
            // The land entry's march id is looked up among the marches in progress. An id that is
            // not found leaves mInfo null, and the tile is then treated as empty land.
            marchinfo mInfo = null;
            if (DataMgr.Instance.marchingInfoDictionary.ContainsKey(KindomSceneMgr.Instance.m_Kland_Dic[vec].m_marchid))
            {
                mInfo = DataMgr.Instance.marchingInfoDictionary[KindomSceneMgr.Instance.m_Kland_Dic[vec].m_marchid];
            }
            if (mInfo != null)
            {
                // Storing the stationed march lets the retreat, view and speed-up handlers act on
                // it.
                DataMgr.Instance.CSmarchInfo = mInfo;
                bmEmp_Name.text = mInfo.UserName;
                // Rows 16, 17 and 18 split the stationed march by owner: the player, the player's
                // league, or anyone else.
                if (mInfo.UserID == DataMgr.Instance.UserData.UserID)
                {
                    SetMaplandBtns(16);
                }
                else if(DataMgr.Instance.Leagueid_Is_My(mInfo.league_id))
                {
                    SetMaplandBtns(17);
                }
                else
                {
                    // Foreign marches stationed here get their owner's name and an empty grid
                    // name. The early return skips the generic land name assignment at the end.
                    pinfo.userName = DataMgr.Instance.CSmarchInfo.UserName;
                    pinfo.grid_name = string.Empty;
                    SetMaplandBtns(18);
                    return;
                }
            }else
            {
                // The text key is MapLandType_ followed by the numeric point type. For example, a
                // type whose value is 1 looks up MapLandType_1.
                bmEmp_Name.text = I18N.T(string.Format("MapLandType_{0}", (int)pinfo.Ptype));
                SetMaplandBtns(1);
            }
            
        }else
        {

            bmEmp_Name.text = I18N.T(string.Format("MapLandType_{0}", (int)pinfo.Ptype));
            SetMaplandBtns(1);
        }
        
		// Neutral and own-league cases store the generic land type name, which is used by the
		// bookmark in OpenAddPanel.
		DataMgr.Instance.CSPointInfo.grid_name = (I18N.T(string.Format("MapLandType_{0}",(int)pinfo.Ptype)));
	}

    /// <summary>
    /// 遗迹类型
    /// </summary>
    void PointType_Relic(Vctor2 vec, PointInfo pinfo)
    {
        // Relic point. The name comes from the relic table by id and level. When the land entry is
        // missing or has no UI object, no row is chosen, so the popup closes with the error
        // notice.
        Bottom_Empt = getChild("Popup/bm_Empt").gameObject;
        bmEmp_Name = getElement<UILabel>(Bottom_Empt.transform, "lbl_Name");
        bmEmp_Pos = getElement<UILabel>(Bottom_Empt.transform, "lbl_Pos");

        bmEmp_Pos.text = UIUsefulTool.FormatKXYPos(pinfo.kingid, pinfo.GridX, pinfo.GridY);

        setButtonClickEvent(Bottom_Empt.transform.FindChild("NameBg").GetComponent<UIButton>(), this, "OpenAddPanel");
		
	    Bottom_Empt.SetActive(true);
        // Occupation from a relic also prepares a station march.
        csmarchType = march_Type.station_go;
        string text = UnityEngine.FGetTableValue.Get_Relic_Name(pinfo.m_Relic_id, pinfo.m_Relic_Level);
        bmEmp_Name.text = text;
        DataMgr.Instance.CSPointInfo.grid_name = text;
        string name = vec.x.ToString() + "_" + vec.y.ToString();
        //判断是否是驻地行军中（自己的或敌对的）
        if (KindomSceneMgr.Instance.LandMgr_Dic_ContainKey(vec) && KindomSceneMgr.Instance.m_Kland_Dic[vec].m_UI_GO != null)
        {
            marchinfo mInfo = null;
            if (DataMgr.Instance.marchingInfoDictionary.ContainsKey(KindomSceneMgr.Instance.m_Kland_Dic[vec].m_marchid))
            {
                mInfo = DataMgr.Instance.marchingInfoDictionary[KindomSceneMgr.Instance.m_Kland_Dic[vec].m_marchid];
            }
            // Only a relic-digging stay selects the owner-based buttons 44 to 46. Any other march,
            // or no march, gets 43.
            if (mInfo != null && mInfo.MType == march_Type.excavate_relic_stay)
            {
                DataMgr.Instance.CSmarchInfo = mInfo;
                if (mInfo.UserID == DataMgr.Instance.UserData.UserID)
                {
                    SetMaplandBtns(44);
                }
                else if (DataMgr.Instance.Leagueid_Is_My(mInfo.league_id))
                {
                    SetMaplandBtns(45);
                }
                else
                {
                    SetMaplandBtns(46);
                }
            }else
            {
                SetMaplandBtns(43);
            }
        }
    }

    /// <summary>
    /// 矿石圣域（大矿井）
    /// </summary>
    void PointType_MagicNet(Vctor2 vec, PointInfo pinfo)
    {
        // Magic net node. It uses the same bm_Empt block and bookmark button as the relic, with
        // rows 48 and 49 chosen by league.
        Bottom_Empt = getChild("Popup/bm_Empt").gameObject;
        bmEmp_Name = getElement<UILabel>(Bottom_Empt.transform, "lbl_Name");
        bmEmp_Pos = getElement<UILabel>(Bottom_Empt.transform, "lbl_Pos");

        bmEmp_Pos.text = UIUsefulTool.FormatKXYPos(pinfo.kingid, pinfo.GridX, pinfo.GridY);

        setButtonClickEvent(Bottom_Empt.transform.FindChild("NameBg").GetComponent<UIButton>(), this, "OpenAddPanel");
		
	    Bottom_Empt.SetActive(true);
        // Example: league tag ABC and grid name Mine display as (ABC)Mine. An empty tag shows the
        // grid name alone.
        if (string.IsNullOrEmpty(pinfo.league_tag))
        {
            bmEmp_Name.text = pinfo.grid_name;
        }else
        {
            bmEmp_Name.text = string.Format("({0}){1}", pinfo.league_tag,pinfo.grid_name);
        }
        DataMgr.Instance.CSPointInfo.grid_name = pinfo.grid_name;
        string name = vec.x.ToString() + "_" + vec.y.ToString();
        //判断是否是驻地行军中（自己的或敌对的）
        if (KindomSceneMgr.Instance.LandMgr_Dic_ContainKey(vec) && KindomSceneMgr.Instance.m_Kland_Dic[vec].m_UI_GO != null)
        {
            // A league id of 0 means no league, so an unowned node never counts as our own even
            // when the player has no league either.
            if (pinfo.league_id != 0 && pinfo.league_id == DataMgr.Instance.UserData.LeagueID)
            {
                // With no land entry, or an entry without a UI object, neither row is chosen and
                // the popup closes with the error notice.
                SetMaplandBtns(48);
            }else
            {
                SetMaplandBtns(49);
            }
        }
    }

	/// <summary>
	/// 类型2：城市.
	/// </summary>
	void PointType_ChengBao(Vctor2 vec, PointInfo info)
	{
		// Player castle. bmRes_Pos is reused here for the city block's position label, so after
		// this call it points at bm_City rather than at the resource block.
		Bottom_City 	= getChild("Popup/bm_City").gameObject;
		bmCity_UserName	= getElement<UILabel>("Popup/bm_City/lbl_PlayerName");
		bmCity_CityName	= getElement<UILabel>("Popup/bm_City/lbl_CityName");
		bmCity_AGrid 	= getElement<UIGrid>("Popup/bm_City/GainGrid");
		bmCity_AItem 	= getChild("Popup/bm_City/spr_Gain").gameObject;
		bmCity_Spr_Magic= getElement<UISprite>("Popup/bm_City/spr_Magic");
		bmRes_Pos		= getElement<UILabel>("Popup/bm_City/lbl_Pos");

        bmCity_UserName.text = info.userName;
        bmCity_CityName.text = info.grid_name;
        bmRes_Pos.text = UIUsefulTool.FormatKXYPos(info.kingid, info.GridX, info.GridY);
		
        setButtonClickEvent(Bottom_City.transform.FindChild("NameBg").GetComponent<UIButton>(), this, "OpenAddPanel");

        Bottom_City.SetActive(true);
        //进入游戏，队列行军返回
        if (info.userID == DataMgr.Instance.UserData.UserID)
        {
            // Rows 2, 3 and 4: own castle, a castle in the player's league, any other castle.
            SetMaplandBtns(2);
        }
        else if (DataMgr.Instance.Leagueid_Is_My(info.league_id))
        {
		     SetMaplandBtns(3);
        }else
        {
            SetMaplandBtns(4);
        }
		
	}
	
	/// <summary>
	/// 类型2：联盟城市.
	/// </summary>
	void PointType_Guildcastle(Vctor2 vec, PointInfo info)
	{
		Bottom_City 	= getChild("Popup/bm_City").gameObject;
		bmCity_UserName	= getElement<UILabel>("Popup/bm_City/lbl_PlayerName");
		bmCity_CityName	= getElement<UILabel>("Popup/bm_City/lbl_CityName");
		bmCity_AGrid 	= getElement<UIGrid>("Popup/bm_City/GainGrid");
		bmCity_AItem 	= getChild("Popup/bm_City/spr_Gain").gameObject;
		bmCity_Spr_Magic= getElement<UISprite>("Popup/bm_City/spr_Magic");
		bmRes_Pos		= getElement<UILabel>("Popup/bm_City/lbl_Pos");

        bmCity_UserName.text = string.Empty;

        // League castles show no player name. The city label reads as (tag)name, for example
        // (ABC)Fortress.
        bmCity_CityName.text = string.Format("({0}){1}", info.league_tag, info.League_name);
        bmRes_Pos.text = UIUsefulTool.FormatKXYPos(info.kingid, info.GridX, info.GridY);
		
        setButtonClickEvent(Bottom_City.transform.FindChild("NameBg").GetComponent<UIButton>(), this, "OpenAddPanel");

        Bottom_City.SetActive(true);

        // This compares league ids directly, so when both are 0 the own-league buttons 14 are
        // chosen.
        if (info.league_id == DataMgr.Instance.UserData.LeagueID)
        {
            SetMaplandBtns(14);
        }else
        {
             SetMaplandBtns(15);
        }
    }
	
	void MonsterType_Manzu(Vctor2 vec, PointInfo info)
	{
		Bottom_Boss = getChild("Popup/bm_Boss").gameObject;
		bmBoss_Name = getElement<UILabel>("Popup/bm_Boss/lbl_Name");
		bmBoss_Pos	= getElement<UILabel>("Popup/bm_Boss/lbl_Pos");

        // The camp name depends on the army id and the grid level. It is also stored as the
        // bookmark name.
        bmBoss_Name.text = UnityEngine.FGetTableValue.Get_Barbarian_camp_Name(info.castle_Army_ID, info.grid_level);
        DataMgr.Instance.CSPointInfo.grid_name = bmBoss_Name.text;
        bmBoss_Pos.text = UIUsefulTool.FormatKXYPos(info.kingid, info.GridX, info.GridY);

        setButtonClickEvent(Bottom_Boss.transform.FindChild("NameBg").GetComponent<UIButton>(), this, "OpenAddPanel");
		
		Bottom_Boss.SetActive(true);
		// Row 10 supplies the camp buttons. The next call asks EmployBarianMgr about the camp at
		// these grid coordinates.
		SetMaplandBtns(10);
		EmployBarianMgr.Instance.OnChangeGetBarianInfo(info.GridX, info.GridY);
	}
	
	void MonsterType_YeGuai(Vctor2 vec, PointInfo info)
	{
		Bottom_Boss = getChild("Popup/bm_Boss").gameObject;
		bmBoss_Name = getElement<UILabel>("Popup/bm_Boss/lbl_Name");
		bmBoss_Pos	= getElement<UILabel>("Popup/bm_Boss/lbl_Pos");

        // Monster names depend only on the army id. Row 9 supplies their buttons.
        bmBoss_Name.text = UnityEngine.FGetTableValue.Get_Boss_Name(info.castle_Army_ID);
        DataMgr.Instance.CSPointInfo.grid_name = bmBoss_Name.text;
        bmBoss_Pos.text = UIUsefulTool.FormatKXYPos(info.kingid, info.GridX, info.GridY);

        setButtonClickEvent(Bottom_Boss.transform.FindChild("NameBg").GetComponent<UIButton>(), this, "OpenAddPanel");
		
		Bottom_Boss.SetActive(true);
		SetMaplandBtns(9);
	}

    void PointType_March(PointInfo pinfo)
    {
        Log.W("UITouchPahel PointType_March ------0");
	    // March point. Fills the bm_March block from pinfo.marchInfo and picks a row from
	    // ownership and march type.
	    marchinfo info = pinfo.marchInfo;
        Log.W("UITouchPahel PointType_March ------1");
	    // The tapped march becomes the selection that the view, retreat and speed-up handlers act
	    // on.
	    DataMgr.Instance.CSmarchInfo = pinfo.marchInfo;
        Log.W("UITouchPahel PointType_March ------2");
	    // bm_March is looked up under PopupWindow. The label lookups below rely on it being found.
	    Transform bmPanel = getChild(PopupWindow.transform, "bm_March");
        Log.W("UITouchPahel PointType_March ------3");
        if (bmPanel == null)
        { Log.W("UITouchPahel PointType_March error!!!------ bmPanel == null!!!!"); }
	    string userName = info.UserName;
        Log.W("UITouchPahel PointType_March ------4");
	    getElement<UILabel>(bmPanel, "PlayerInfo/lbl_Name").text = userName;
        Log.W("UITouchPahel PointType_March ------5");
        // Example: Kingdom_id 3, TargetX 120 and TargetY 45 display as To: K:3 X:120 Y:45.
        getElement<UILabel>(bmPanel, "PosBg/lbl_Pos").text = string.Format("To: K:{0} X:{1} Y:{2}",info.Kingdom_id,
        info.TargetX, info.TargetY);
        Log.W("UITouchPahel PointType_March ------6");
	    bmPanel.gameObject.SetActive(true);
        Log.W("UITouchPahel PointType_March ------7");
	    // Own marches get 47 for hero release back, 40 while heading out, 41 while returning, and
	    // an error log for any other type. Other players' marches get 42.
	    if (info.UserID == DataMgr.Instance.UserData.UserID)
        {
            Log.W("UITouchPahel PointType_March ------8"); 
	        if (info.MType == march_Type.hero_release_back)
	        {
                SetMaplandBtns(47);
	        }
            else if ( 
                info.MType == march_Type.attack_go ||
                info.MType == march_Type.hero_go ||
                info.MType == march_Type.march_massing_go ||
                info.MType == march_Type.mass_go || 
                info.MType == march_Type.resource_go ||
                info.MType == march_Type.station_go ||
                info.MType == march_Type.trade_go || 
                info.MType == march_Type.tribeCastle_go ||
                info.MType == march_Type.transport_res_go || 
                info.MType == march_Type.transport_army_go || 
                info.MType == march_Type.spy_go ||
                info.MType == march_Type.league_army_go ||
                info.MType == march_Type.league_army_hire ||
                info.MType == march_Type.league_donation_go || 
                info.MType == march_Type.attack_league_go ||
                    info.MType == march_Type.aid_army_go ||
                    info.MType == march_Type.excavate_relic_go || 
                    info.MType == march_Type.zone_attack_go || 
                    info.MType == march_Type.zone_army_go)
            {
                SetMaplandBtns(40);
            }
            else if (DataMgr.Instance.Judge_March_Back(info.MType))
            {
                // Any type that Judge_March_Back accepts is treated as returning.
                SetMaplandBtns(41);
            }
            else
            {
                // A type matched by neither check adds no buttons, so ShowPopup closes with the
                // error notice.
                Log.E("错误行军类型！  MarchType:{0}", info.MType.ToString());
            }
        }
        else
        {
            SetMaplandBtns(42);
        }
    }
	
	/// <summary>
	/// 资源点
	/// </summary>
	void ResoureType_nongtian(Vctor2 vec, PointInfo info)
	{
		// Resource point. Fills the bm_Res block, then shows the occupant, if any, and picks one
		// of rows 5 to 8.
		Bottom_Res			= getChild("Popup/bm_Res").gameObject;
		bmRes_PInfo 		= getChild("Popup/bm_Res/PlayerInfo").gameObject;
		bmRes_PName 		= getElement<UILabel>("Popup/bm_Res/PlayerInfo/lbl_Name");
		bmRes_ResName 		= getElement<UILabel>("Popup/bm_Res/lbl_ResName");
		bmRes_ResNum 		= getElement<UILabel>("Popup/bm_Res/lbl_ResNum");
		bmRes_Pic			= getElement<UISprite>("Popup/bm_Res/spr_ResPic");
		bmRes_Pos			= getElement<UILabel>("Popup/bm_Res/lbl_Pos");
		
		// Example: a resource type whose value is 2 builds the key res_2, whose name column in
		// appkeyicon gives the sprite.
		string _ResPic = "res_" + (int)info.Rtype;
		bmRes_Pic.spriteName = ConfigMgr.Instance.getValue(_ResPic, "name", "appkeyicon");
		
		bmRes_ResName.text = UnityEngine.FGetTableValue.Get_Gather_point_Name(info.castle_Army_ID, info.grid_level);
		DataMgr.Instance.CSPointInfo.grid_name = bmRes_ResName.text;
		// N0 adds group separators and drops decimals. For example, 12345 shows as 12,345 under an
		// English culture.
		bmRes_ResNum.text = string.Format("{0:N0}", info.res_army_count);   
	    bmRes_Pos.text = UIUsefulTool.FormatKXYPos(info.kingid, info.GridX, info.GridY);
	    
	    setButtonClickEvent(Bottom_Res.transform.FindChild("NameBg").GetComponent<UIButton>(), this, "OpenAddPanel");
		
		Bottom_Res.SetActive(true);
        // Occupation from a resource popup prepares a resource march.
        csmarchType = march_Type.resource_go;

        // A resource point shows its occupant only when the army on it is in the resource_stay
        // state. LandBuildingInfo must contain an entry for vec, since it is indexed directly.
        if (DataMgr.Instance.marchingInfoDictionary.ContainsKey(DataMgr.Instance.LandBuildingInfo[vec].ArmyOnRes_id) 
            && DataMgr.Instance.marchingInfoDictionary[DataMgr.Instance.LandBuildingInfo[vec].ArmyOnRes_id] != null
            && DataMgr.Instance.marchingInfoDictionary[DataMgr.Instance.LandBuildingInfo[vec].ArmyOnRes_id].MType == march_Type.resource_stay)
        {
            marchinfo _MIFV = DataMgr.Instance.marchingInfoDictionary[DataMgr.Instance.LandBuildingInfo[vec].ArmyOnRes_id];
            DataMgr.Instance.CSmarchInfo = _MIFV;
            bmRes_PInfo.SetActive(true);
            bmRes_PName.text = _MIFV.UserName;
            if (_MIFV.UserID == DataMgr.Instance.UserData.UserID)
            {
                // Rows 6, 7 and 8 split the occupant by owner, as for other points. Row 5 below
                // covers a resource point with no staying army.
                SetMaplandBtns(6);
            } else if (DataMgr.Instance.Leagueid_Is_My(_MIFV.league_id)) {
                SetMaplandBtns(7);
            } else {
                SetMaplandBtns(8);
            }
            //加军协请求资源驻守玩家信息
            info.userID = _MIFV.UserID;
            info.userName = _MIFV.UserName;
            // hireButtonFunc sends this same request with 1 in place of 0.
            NetMgr.Instance.UINetKingdomMap.Resource_detail_info_request(vec.x, vec.y, 0);
        } else {
            bmRes_PInfo.SetActive(false);
            SetMaplandBtns(5);
        }
	}

	/// <summary>
	/// Event wrapper that passes the payload to Update_Res_Num.
	/// </summary>
	void OnUpdate_Res_Num(CoreEvent<PointInfo> info)
	{
		Update_Res_Num (info.Data);
	}

	/// <summary>
	/// Copies the server's count, speed and time left into the selection and shows the count. It
	/// starts a one-second countdown only when both speed and time left are positive.
	/// </summary>
	public void Update_Res_Num(PointInfo info)
	{
		DataMgr.Instance.CSPointInfo.res_army_count = info.res_army_count;
		DataMgr.Instance.CSPointInfo.res_speed = info.res_speed;
		DataMgr.Instance.CSPointInfo.res_lefttime = info.res_lefttime;
        ResCollectSpeed = info.res_speed;
		// This uses plain ToString, so later counts show without the group separators used on
		// first display.
		bmRes_ResNum.text = info.res_army_count.ToString();
        if (ResCollectSpeed > 0 && info.res_lefttime > 0)
        {
            // Any running countdown is cancelled before a new one starts, so repeated updates
            // never stack several one-second timers.
            CancelInvoke("Udate_resNum");
            InvokeRepeating("Udate_resNum", 1, 1);
        }
	}

    private void Udate_resNum()
    {
		// The count is shown first and only then decreased by the speed, so the label stays one
		// tick behind the stored value. The countdown stops at 0 seconds left.
		bmRes_ResNum.text = DataMgr.Instance.CSPointInfo.res_army_count.ToString();
        // Example: count 1000, speed 5 and 3 seconds left show 1000, 995 and 990 over three ticks,
        // leave 985 stored and stop. The speed is truncated to an int, so 2.7 per second subtracts
        // 2.
        DataMgr.Instance.CSPointInfo.res_army_count -= (int)ResCollectSpeed;
        DataMgr.Instance.CSPointInfo.res_lefttime--;
        if (DataMgr.Instance.CSPointInfo.res_lefttime <= 0) {
		    DataMgr.Instance.CSPointInfo.res_lefttime = 0;
            CancelInvoke("Udate_resNum");
        }
    }

//********************************
//按钮通用部分
    /// <summary>
    /// 村民野外地图区域按钮.
    /// </summary>
    void SetMaplandBtns(int statId)
    {
        // Fills BtnList from one config row. The row for statId has to exist in the chosen table,
        // and the dictionary created here is replaced by the row that is looked up.
        Dictionary<string, string> buttonlist = new Dictionary<string, string>();
        // Players in their own kingdom use map_stat_button. Players in another kingdom use the
        // cross-kingdom table, so the same statId can give different buttons in each case.
        if (DataMgr.Instance.UserData.KingID == DataMgr.CKingID)
        {
            // The stat id is passed as a string key, so stat 16 reads the row keyed 16.
            buttonlist = ConfigMgr.Instance.getLine(statId.ToString(), "map_stat_button");
        } else {
             buttonlist = ConfigMgr.Instance.getLine(statId.ToString(), "map_stat_button_cross");
        }

        string btnNameStr = string.Empty;
        string btnKeyStr = string.Empty;
        string iconStr = string.Empty;

        EventDelegate btnEvent = null;

        // Map buttons start from an empty list. City and alliance popups do not clear the list,
        // because a panel fills it only once.
        BtnList.Clear();
        // The table provides five slots, button1..button5. A slot whose name is empty is skipped.
        // The config row must define all fifteen keys, because the dictionary indexer is used
        // directly on them.
        for (int i = 1; i <= 5; i++)
        {
            // Slot i reads buttoni, key_buttoni and iconi. The third slot, for example, reads
            // button3, key_button3 and icon3.
            btnNameStr = buttonlist[string.Format("button{0}", i)];
            btnKeyStr = buttonlist[string.Format("key_button{0}", i)];
            iconStr = buttonlist[string.Format("icon{0}", i)];
			
			if (btnNameStr != string.Empty)
            {
                switch (btnNameStr)
                {
                    case "jiancheng":
                        // jiancheng needs a selected point in the player's own kingdom and a
                        // player level high enough for one more castle.
                        if (DataMgr.Instance.CSPointInfo != null)
                        {
                            if (DataMgr.Instance.CSPointInfo.kingid == DataMgr.Instance.UserData.KingID)
                            {
                                // && binds tighter than ||. This reads as: level 15 or higher with
                                // fewer than 2 castles, or level 21 or higher with fewer than 3.
                                // For example, a level-16 player with 2 castles gets no button.
                                if (DataMgr.Instance.UserData.Level >= 15 && DataMgr.Instance.GetCastleCount(0) < 2 ||
                                    DataMgr.Instance.UserData.Level >= 21 && DataMgr.Instance.GetCastleCount(0) < 3)
                                {
                                    // The create-city handler moves the camera to the grid and
                                    // opens placement mode 5.
                                    btnEvent = new EventDelegate(this, "BtnItemCreatCity");
                                    AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                                }
                            }
                        }
                        break;

                    case "teleport":
                        btnEvent = new EventDelegate(this, "move_castle");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;

                    case "occupation":
                        // Occupation prepares a march of type csmarchType, which the point handler
                        // chose, at the selected grid.
                        btnEvent = new EventDelegate(this, "BtnItemShowZhanling");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;
                    case "lm_jiancheng":
                        // League castle creation needs a league, loaded league info, a castle
                        // state other than 1 and a create_city authority other than 0 for the
                        // player's rank.
                        if (DataMgr.Instance.UserData.LeagueID != 0
                            && DataMgr.Instance.LeagueData.UserLeagueInfo != null)
                        {
                            if (DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueCastle_State != 1 && UnityEngine.FGetTableValue.Get_Alliance_Authority_string(DataMgr.Instance.UserData.LeagueRank, "create_city") != "0")
                            {
                                btnEvent = new EventDelegate(this, "BtnCreat_AllianceCastle");
                                AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                            }
                        }
                        break;
                    case "teleport_union":
                        // Moving the league castle mirrors that check, with castle state 1 and the
                        // move_city authority.
                        if (DataMgr.Instance.UserData.LeagueID != 0
                            && DataMgr.Instance.LeagueData.UserLeagueInfo != null)
                        {
                            if (DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueCastle_State == 1 && UnityEngine.FGetTableValue.Get_Alliance_Authority_string(DataMgr.Instance.UserData.LeagueRank, "move_city") != "0")
                            {
                                btnEvent = new EventDelegate(this, "BtnMove_AllianceCastle");
                                AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                            }
                        }
                        break;

                    case "data":
                        btnEvent = new EventDelegate(this, "BtnItemOpenPlayerInfo");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;
                    case "data_union":
                        btnEvent = new EventDelegate(this, "Btn_Alliance_Check");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;

                    case "enter_city":
                        btnEvent = new EventDelegate(this, "BtnItemGetIntoCity");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;
                    case "view_buff":
                        btnEvent = new EventDelegate(this, "OpenCityBuff");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;

                    case "reinforce":
                        btnEvent = new EventDelegate(this, "Btn_Player_Aid_Info");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;

                    case "transport":
                        btnEvent = new EventDelegate(this, "BtnItemShowTrade");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;

                    case "scout":
                        btnEvent = new EventDelegate(this, "Btn_Recon_Request");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;

                    case "attack":
                        btnEvent = new EventDelegate(this, "BtnItemAttack");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;

                    case "research":
                        btnEvent = new EventDelegate(this, "BtnItemResearch");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;

                    case "buildup":
                        // Below level 15, a point that has no league skips only this slot;
                        // continue moves on to the next slot.
                        if(DataMgr.Instance.CSPointInfo.grid_level < 15 && DataMgr.Instance.CSPointInfo.league_id == 0)
                        { continue; }
                        btnEvent = new EventDelegate(() =>
                        {
                            // The league check runs at click time. The button is therefore added
                            // for players without a league too, and only players with a league
                            // reach the timer page.
                            if (DataMgr.Instance.LeagueData.SelfLeagueID <= 0)
                            {
                                UIMgr.Instance.AddMainUINotify(I18N.T("aggregation_1"));
                            }
                            else
                            {
                                UIMgr.Instance.Open(EUIPage.UI_Battle_Mass_Select_Timer, null);
                            }
                        });
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;

                    case "magic":
                        btnEvent = new EventDelegate(this, "BtnItemOpenMagicUI");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;

                    case "view":
                        // On a tapped march army, view is hidden for hero marches going out or
                        // coming back.
                        if (Targert_is_MarchArmy)
                        {
                            if (DataMgr.Instance.CSmarchInfo != null && 
                                DataMgr.Instance.CSmarchInfo.MType != march_Type.hero_go &&
                                DataMgr.Instance.CSmarchInfo.MType != march_Type.hero_back ) {
                                btnEvent = new EventDelegate(this, "Open_Detial_Info");
                                AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                            }
                        }
                        else
                        {
                            btnEvent = new EventDelegate(this, "Open_Detial_Info");
                            AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        }
                        break;

                    case "retreat":
                        // When the tapped point's own march is already returning, the button is
                        // left out. Otherwise, retreat is offered except for massing marches and
                        // hired league army marches.
                        if (DataMgr.Instance.CSPointInfo != null &&
                            DataMgr.Instance.CSPointInfo.marchInfo != null &&
                            DataMgr.Instance.Judge_March_Back(DataMgr.Instance.CSPointInfo.marchInfo.MType)) {
                        }else
                        {
                            if (DataMgr.Instance.CSmarchInfo.MType != march_Type.march_massing_go && DataMgr.Instance.CSmarchInfo.MType != march_Type.league_army_hire)
                            {
                                btnEvent = new EventDelegate(this, "BtnItemArmyGoBack");
                                AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                            }
                        }
                        break;

                    case "hire":
                        // hire goes through hireButtonFunc, which asks for resource detail with
                        // flag 1.
                        btnEvent = new EventDelegate(this, "hireButtonFunc");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;

                    case "buy_off"://派兵
                        // buy_off and title are both routed to GoNeng_Tishi.
                        btnEvent = new EventDelegate(this, "GoNeng_Tishi");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;

                    case "title":
                        btnEvent = new EventDelegate(this, "GoNeng_Tishi");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;

                    case "donation":
                        btnEvent = new EventDelegate(this, "Btn_Alliance_Donation");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;

                    case "enter_union":
                        btnEvent = new EventDelegate(this, "Btn_Enter_Alliance");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;
                    case "union_buff":
                        btnEvent = new EventDelegate(() =>
                        {
                            UIMgr.Instance.Open(EUIPage.UI_Open_Alliance_Buff);
                        });
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;

                    case "attack2":
                        // attack2 shares the occupation handler, so it also uses csmarchType.
                        btnEvent = new EventDelegate(this, "BtnItemShowZhanling");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;

                    case "speedup":
                        if (DataMgr.Instance.CSmarchInfo != null)
                        {
                            if (DataMgr.Instance.CSmarchInfo.MType == march_Type.march_massing_go)
                                { return; }
                        }
                        btnEvent = new EventDelegate(this, "BtnItemSpeedUp_March");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;
                    case "Relic_excavate":
                        btnEvent = new EventDelegate(this, "Excavate_Relic_Detial");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;
                    case "Relic_Detial":
                        btnEvent = new EventDelegate(this, "Check_Relic_Detial");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;
                    case "attack3":
                        // attack3 shares the attack handler, which branches on the point type.
                        btnEvent = new EventDelegate(this, "BtnItemAttack");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;
                    case "node_view":
                        // The node handlers read m_Relic_id from the selection as the node's id.
                        btnEvent = new EventDelegate(this, "Btn_Node_View");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;
                    case "node_army":
                        btnEvent = new EventDelegate(this, "Btn_Node_army");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;
                    case "node_shop":
                        btnEvent = new EventDelegate(this, "Btn_Node_shop");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;
                    case "node_attack":
                        btnEvent = new EventDelegate(this, "Btn_Node_attack");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;
                    case "buildup_node":
                        btnEvent = new EventDelegate(this, "Btn_Node_Massattack");
                        AddBtn(iconStr, I18N.T(btnKeyStr), btnEvent, btnNameStr);
                        break;
                    default:
                        break;
                }
            }
        }
    }

	/// <summary>
	/// 点击加军协
	/// </summary>
	void hireButtonFunc() {
		// Same resource detail request as the occupied-resource display, with flag 1 instead of 0.
		NetMgr.Instance.UINetKingdomMap.Resource_detail_info_request(DataMgr.Instance.CSPointInfo.GridX, DataMgr.Instance.CSPointInfo.GridY, 1);
	} 


	void EnableButtonCollider(GameObject btn)
	{
		// counter counts tweens that have finished. Colliders turn on only after every button's
		// tween has reported in, so no button can be tapped while the fan is still animating. The
		// counter is reset afterwards so it can be used again.
		++ counter;
		if (counter < BtnList.Count) {
			return;
		}

		for (int i = 0; i < BtnList.Count; ++ i) {
			// Each clone is expected to carry a BoxCollider, which this call enables.
			BtnList[i].GetComponent<BoxCollider>().enabled = true;
		}
		counter = 0;

        if(TouchPanel.activeInHierarchy)
        {
			TouchPanel.SetSafeActive(false);
		}
		// IsCanToGet is set to true only after the fan has become clickable.
		GuideMgr.Instance.IsCanToGet = true;
	}
	
	#region 城市Buff
	void OpenCityBuff()
	{
		// The buff list opens with the argument 0.
		UIMgr.Instance.Open(EUIPage.UI_BuffList, 0);
	}
	#endregion

	#region 建筑部分
	/// <summary>
	/// Shows a notice dialog and closes the popup. Several config buttons are mapped here.
	/// </summary>
	void GoNeng_Tishi()
	{
	    // The dialog has no callback. The panel closes right after raising it.
	    UIMgr.Instance.PopupDialog(null, new string[] { I18N.T("world_info_9"), I18N.T("research_16"), I18N.T("world_info_10") });
        this.Close();
	}

	void BtnItemArmyGoBack()
	{
        // Recalls the selected march and then closes. With no selected march, it only closes.
        if (DataMgr.Instance.CSmarchInfo != null)
        {
            // Stay marches return through a network request. Marches still in motion are recalled
            // through the kingdom scene.
            if (DataMgr.Instance.CSmarchInfo.MType == march_Type.resource_stay || DataMgr.Instance.CSmarchInfo.MType == march_Type.station_stay
                || DataMgr.Instance.CSmarchInfo.MType == march_Type.excavate_relic_stay)
            {
                NetMgr.Instance.UINetKingdomMap.Sendmarch_ReturnRequest(DataMgr.Instance.CSmarchInfo.marchID);
            }
            else
            {
		        KindomSceneMgr.Instance.Get_March_Back(DataMgr.Instance.CSmarchInfo.marchID);
            }
        }
		Close();
	}
	
	void BtnItemShowBuildPan()
	{
		if (TaskGuideMgr.Instance.IsShowing) {
			TaskGuideMgr.Instance.Hide_Hand();
		}

		// The build pop reads the building from CSGridInfo, which must hold the tapped city grid
		// when this runs.
		BuildPopData _pd = new BuildPopData(TimeQueueType.Building, DataMgr.Instance.CSGridInfo.Build.BuildID, false);
		UIMgr.Instance.Open(EUIPage.UI_BuildingPop, _pd);
		Close();
	}

	/// <summary>
	/// 查看城建-查看魔塔状况，查看防御
	/// </summary>
	void BtnItemShowCheckPan()
	{
		// The mage tower shows magic properties. Other buildings share the generic check page.
		if (DataMgr.Instance.CSGridInfo.Build.BuildType == BuildingType.btype_mage_tower) {
            
            //遍历主城和分城是否有数据存在 如果没有申请.
            for (int i = 0; i < DataMgr.Instance.CastlesInfo.Count; ++i) {
                // Other castles without cached magic info are requested here. The current castle
                // is excluded because it is handled just below.
                if (!DataMgr.Instance.Dic_City_MagicInfo.ContainsKey(DataMgr.Instance.CastlesInfo[i].GUID)
                    && DataMgr.Instance.CastlesInfo[i].GUID != DataMgr.CCastleGuid)
                {
                    NetMgr.Instance.UINetMagicMsg.Self_magic_tower_info_request(DataMgr.Instance.CastlesInfo[i].GUID);
                }
            }

            if (DataMgr.Instance.Dic_City_MagicInfo.ContainsKey(DataMgr.CCastleGuid))
            {
				UIMgr.Instance.Open(EUIPage.UI_MagicProperty);
            }
            else
            {
                // The page id is set before the request so that the response knows which page to
                // open. The same pattern appears in BtnItemShowUIMagicExp.
                NetMgr.Instance.UINetMagicMsg.m_page_id = (int)EUIPage.UI_MagicProperty;
                NetMgr.Instance.UINetMagicMsg.Self_magic_tower_info_request(DataMgr.CCastleGuid);
            }
		}else{
			UIMgr.Instance.Open(EUIPage.UI_BuildCheck);
		}
		Close();
	}
	
	void city_infoFunc()
	{
		//点击城镇中心打开政厅
		TownHallMgr.Instance.GetAndRechangeData();
		TownHallMgr.Instance.GetAadRechangeSecond_ArmyInfo();
		TownHallMgr.Instance.GetAadRechangeSecond_FoodInfo();
		TownHallMgr.Instance.GetAadRechangeSecond_WoodInfo();
		TownHallMgr.Instance.GetAadRechangeSecond_stoneInfo();
		TownHallMgr.Instance.GetAadRechangeSecond_ironInfo();
		TownHallMgr.Instance.GetAadRechangeSecond_silverInfo();
		TownHallMgr.Instance.GetAadRechangeSecond_CultureInfo();
		TownHallMgr.Instance.Send_GetAttr_Request();
		UIMgr.Instance.Open(EUIPage.UI_TownHall);
		Close();
	}

    void BtnItemShowTechPan()
	{
        // Any open technology page is closed first, so it is reopened with the guide task id when
        // a guide is active.
        if (UIMgr.Instance.GetPage(EUIPage.UI_Technology) != null)
        {
            UIMgr.Instance.Close(EUIPage.UI_Technology);
        }
		if (TaskGuideMgr.Instance.IsShowing)
        {
            TaskGuideMgr.Instance.Hide_Hand();
			TaskGuideMgr.Instance.TargertBtnClicked = true;
			if (TaskGuideMgr.Instance.CurTaskId != 0)
            {
                UIMgr.Instance.Open(EUIPage.UI_Technology, TaskGuideMgr.Instance.CurTaskId);
            }
            else
            {
                UIMgr.Instance.Open(EUIPage.UI_Technology);
            }
        }
        else
        {
            UIMgr.Instance.Open(EUIPage.UI_Technology);
        }
		Close();
	}

    /// <summary>
    /// Opens the training page with 0 as the first component; BtnItemShowTrapPan is the same flow
    /// with 1. Under an active guide that has a task, the task's condition2 supplies the second
    /// component.
    /// </summary>
    void BtnItemShowTrainPan()
	{
		if (TaskGuideMgr.Instance.IsShowing) {
			TaskGuideMgr.Instance.Hide_Hand();
			TaskGuideMgr.Instance.TargertBtnClicked = true;
			
			if (TaskGuideMgr.Instance.CurTaskId != 0)
            {
                string strquestInfo = UnityEngine.FGetTableValue.Get_Empire_Taskstring(TaskGuideMgr.Instance.CurTaskId, "condition2");
                int isa = 0;
                // The guide's condition2 value selects the troop to train. If it is not an
                // integer, the guide click flag is turned back off and the default page opens.
                if (int.TryParse(strquestInfo, out isa))
                {
                    UIMgr.Instance.Open(EUIPage.UI_Training, new Vctor2(0, isa));
                }
                else
                {
                    TaskGuideMgr.Instance.TargertBtnClicked = false;
                    UIMgr.Instance.Open(EUIPage.UI_Training, new Vctor2(0, 0));
                }
            }
            else
            {
                UIMgr.Instance.Open(EUIPage.UI_Training, new Vctor2(0, 0));
            }
		}
		else{
			UIMgr.Instance.Open(EUIPage.UI_Training, new Vctor2(0, 0));
			
		}
		
		Close();
	}

    void BtnItemShowTrapPan()
	{
		
		if (TaskGuideMgr.Instance.IsShowing) {
			TaskGuideMgr.Instance.Hide_Hand();
			TaskGuideMgr.Instance.TargertBtnClicked = true;
			
			if (TaskGuideMgr.Instance.CurTaskId != 0) {
                string strquestInfo = UnityEngine.FGetTableValue.Get_Empire_Taskstring(TaskGuideMgr.Instance.CurTaskId, "condition2");
                int isa = 0;
                if (int.TryParse(strquestInfo, out isa)) {
                    UIMgr.Instance.Open(EUIPage.UI_Training, new Vctor2(1, isa));
                } else {
                    TaskGuideMgr.Instance.TargertBtnClicked = false;
                    UIMgr.Instance.Open(EUIPage.UI_Training, new Vctor2(1, 0));
                }
			} else {
				UIMgr.Instance.Open(EUIPage.UI_Training, new Vctor2(1, 0));
			}
		}else{
			UIMgr.Instance.Open(EUIPage.UI_Training, new Vctor2(1, 0));
		}
		
		Close();
	}

    void BtnItemShowTreatPan()
	{
       // Opens the treat page for the army. The xiufuxianjing city button opens the same page with
       // TreatType.Trap.
       UIMgr.Instance.Open(EUIPage.UI_TreatArmy, TreatType.Army);
       Close();
	}

    public void BtnItemShowUIMagicCards()//魔卡
    {
        // The card request passes UI_MagicCards as its argument, and then the panel closes.
        NetMgr.Instance.UINetMagicMsg.Send_Card_stars_Time_Request((int)EUIPage.UI_MagicCards);
        Close();
    }

    public void BtnItemShowUIMagicExp()
    {
        if (DataMgr.Instance.Dic_City_MagicInfo.ContainsKey(DataMgr.CCastleGuid))
        {
            UIMgr.Instance.Open(EUIPage.UI_MagicExp, false);
        }
        else
        {
            NetMgr.Instance.UINetMagicMsg.m_page_id = (int)EUIPage.UI_MagicExp;
            NetMgr.Instance.UINetMagicMsg.Self_magic_tower_info_request(DataMgr.CCastleGuid);
        }
        Close();
    }

    public void BtnItemShowUIHero()
    {
		UIMgr.Instance.Open (EUIPage.UI_HeroList, null);
		Close ();
    }

    public void BtnItemShowUIHeroJob()
    {
        UIMgr.Instance.Open(EUIPage.UI_UIHeroPostSet, null);
        Close();
    }

    public void BtnItemShowUIExplor()
    {
        // Explore only closes the panel.
        Close();
    }

    public void BtnItemShowUIEmbassy()
    {
        // Closes before sending the aid info request.
        Close();
        NetMgr.Instance.UINetCastleMsg.Send_Get_Aid_Info_Request();
    }
	void Btn_Open_Prison()
	{
		Close();
		UIMgr.Instance.Open(EUIPage.UI_Prison);
	}

    public void Btn_Open_MagicCards_Treasure()
    {
        Close();
        // Magic box info is requested with 0 and true after closing.
        NetMgr.Instance.UINetMagicMsg.Get_Magic_Box_Info_Request(0,true);
    }

	public void BtnItemOpenPlayerInfo()
	{
		// When the selected march targets this very point, fresh map info is fetched for the
		// march's kingdom. Otherwise the kingdom popup opens directly.
		if (DataMgr.Instance.CSmarchInfo != null &&
			DataMgr.Instance.CSmarchInfo.TargetX == DataMgr.Instance.CSPointInfo.GridX &&
			DataMgr.Instance.CSmarchInfo.TargetY == DataMgr.Instance.CSPointInfo.GridY ) {
			
			// m_Data is the PointInfo passed to Open, the same object ShowWildPopup stored as
			// CSPointInfo.
			var _Data = m_Data as PointInfo;
			NetMgr.Instance.UINetKingdomMap.Get_Targert_Mapinfo_Request(_Data.GridX, _Data.GridY, DataMgr.Instance.CSmarchInfo.Kingdom_id);
		}else{
			UIMgr.Instance.Open(EUIPage.UI_KingdomPop, 1);
		}
        Close();
	}
	
	void BtnItemShowZhanling()
	{
        Close();
        // The march target is built from CSPointInfo and from the march type the point handler
        // chose.
        march_pre_info _data = new march_pre_info();
        _data.m_type = csmarchType;
        _data.KindomId = DataMgr.Instance.CSPointInfo.kingid;
        _data.Pos_X = DataMgr.Instance.CSPointInfo.GridX;
        _data.Pos_Y = DataMgr.Instance.CSPointInfo.GridY;
        OpenMarchPrepareOrExpeditionSelect(_data);
    }

	private void OpenMarchPrepareOrExpeditionSelect(march_pre_info info) {
        Log.D("OpenMarchPrepareOrExpeditionSelect m_type:{0}", info.m_type.ToString());
        // When a stationed march exists, the expedition choice is shown first. Its DoSrcAction
        // opens the march preparation page for the original target.
        if (DataMgr.Instance.StationStayMarchInfo == null)
        {
            UIMgr.Instance.Open(EUIPage.UI_marchPrepare, info);
        }
        else
        {
            UIMgr.Instance.Open(EUIPage.UI_Expedition_Select, new ExpeditionInfo()
            {
                DoSrcAction = () =>
                {
                    UIMgr.Instance.Open(EUIPage.UI_marchPrepare, info);
                },
                PreInfo = info
            });
        }
    }

    private void ReqResourceInfoOrOpenExpeditionSelect(march_Type type)
    {
        // Without a stationed march, resource detail is requested at once. With one, the
        // expedition picker offers that same request as its source action.
        if (DataMgr.Instance.StationStayMarchInfo == null)
        {
            NetMgr.Instance.UINetKingdomMap.Resource_detail_info_request(DataMgr.Instance.CSPointInfo.GridX, DataMgr.Instance.CSPointInfo.GridY, 0);
        }
        else
        {
            march_pre_info _data = new march_pre_info();
            _data.m_type = type;
            _data.KindomId = DataMgr.Instance.CSPointInfo.kingid;
            _data.Pos_X = DataMgr.Instance.CSPointInfo.GridX;
            _data.Pos_Y = DataMgr.Instance.CSPointInfo.GridY;
            UIMgr.Instance.Open(EUIPage.UI_Expedition_Select, new ExpeditionInfo() {
                DoSrcAction = () =>
                {
                    NetMgr.Instance.UINetKingdomMap.Resource_detail_info_request(DataMgr.Instance.CSPointInfo.GridX,
                     DataMgr.Instance.CSPointInfo.GridY, 0);
                },
                PreInfo = _data
            });
        }

    }

	void BtnItemShowTrade()
	{
		// Trade uses the point's user id and name. For an occupied resource point,
		// ResoureType_nongtian has already replaced these with the occupant's.
		NetMgr.Instance.UINetKingdomMap.Send_Trade_Res_Pre_request(DataMgr.Instance.CSPointInfo.userID, DataMgr.Instance.CSPointInfo.castle_Army_ID, DataMgr.Instance.CSPointInfo.userName,0, ResourceType.ResourceAlliance);
        Close();
	}
	/// <summary>
	/// 玩家补防
	/// </summary>
	void Btn_Player_Aid_Info()
	{
		// Checks the aid army of the castle whose id the point holds.
		NetMgr.Instance.UINetCastleMsg.Check_Aid_Army_Request(DataMgr.Instance.CSPointInfo.castle_Army_ID);
        Close();
	}
	
	void Open_Detial_Info()
	{
        // Opens the detail page that fits the selected point type. This handler does not close the
        // touch panel.
        if (DataMgr.Instance.CSPointInfo == null) { return; }

		if (DataMgr.Instance.CSPointInfo.Ptype == PointType.type_monster){
            // A boss type of "0" opens detail mode 0; any other type opens mode 3.
            string _typestr = ConfigMgr.Instance.getValue(DataMgr.Instance.CSPointInfo.castle_Army_ID, "type", "map_boss");
            if (_typestr == "0")
            {
                UIMgr.Instance.Open(EUIPage.UI_monster_thatPOP, 0);
            }else
            {
                UIMgr.Instance.Open(EUIPage.UI_monster_thatPOP, 3);
            }
		}
		else if (DataMgr.Instance.CSPointInfo.Ptype == PointType.type_tribecastle){
			// Tribe castles open mode 1 and relics open mode 2 of the same monster page.
			UIMgr.Instance.Open(EUIPage.UI_monster_thatPOP, 1);
		}else if (DataMgr.Instance.CSPointInfo.Ptype == PointType.type_resourcepoint){
			UIMgr.Instance.Open(EUIPage.UI_FarmPOP);
		}else if (DataMgr.Instance.CSPointInfo.Ptype == PointType.type_march){
			UIMgr.Instance.Open(EUIPage.UI_March_Army_Detail, DataMgr.Instance.CSmarchInfo);
		}else if (DataMgr.Instance.CSPointInfo.Ptype == PointType.type_Relic) {
            UIMgr.Instance.Open(EUIPage.UI_monster_thatPOP, 2);
        }
        // A station stay opens the army detail as well, even when a page has already been opened
        // above.
        if (DataMgr.Instance.CSmarchInfo != null && DataMgr.Instance.CSmarchInfo.MType == march_Type.station_stay)
        {
		    UIMgr.Instance.Open(EUIPage.UI_March_Army_Detail, DataMgr.Instance.CSmarchInfo);
        }
	}

    private void GotoAlliance(int arg)
    {
        UIMgr.Instance.Open(EUIPage.UI_AllianceNew);
    }

    void Btn_Node_View()
    {
        // Node view asks AreaNodeData for the node by its relic id.
        AreaNodeData.Instance.GetAreaNodeInfo(DataMgr.Instance.CSPointInfo.m_Relic_id);
    }

    void Btn_Node_army()
    {     
        // Without a stationed march, the garrison page opens for the node. With one, a zone army
        // march is prepared, and m_Count carries the node id.
        if (DataMgr.Instance.StationStayMarchInfo == null)
        {
           UIMgr.Instance.Open(EUIPage.UI_Garrison, DataMgr.Instance.CSPointInfo.m_Relic_id);
        }
        else
        {
            march_pre_info _data = new march_pre_info();
            _data.m_type = march_Type.zone_army_go;
            _data.KindomId = DataMgr.Instance.CSPointInfo.kingid;
            _data.Pos_X = DataMgr.Instance.CSPointInfo.GridX;
            _data.Pos_Y = DataMgr.Instance.CSPointInfo.GridY;
            _data.m_Count = (int)DataMgr.Instance.CSPointInfo.m_Relic_id;
            OpenMarchPrepareOrExpeditionSelect(_data);
        }  
    }

    void Btn_Node_shop()
    {
        // The node shop requires the player to be in a league.
        if (DataMgr.Instance.LeagueData.SelfLeagueID <= 0)
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("magic_net_33").ToString());
            return;
        }

        AreaNodeData.Instance.OpenAreaShop(DataMgr.Instance.CSPointInfo.m_Relic_id);
    }

    void Btn_Node_attack()
    {
        // The checks run in order: league, a node state other than 0, then MagicNet_AllowAttack.
        // The first failure shows its notice and stops.
        if (DataMgr.Instance.LeagueData.SelfLeagueID <= 0)
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("aggregation_1").ToString());
            return;
        }

        if ( DataMgr.Instance.CSPointInfo.m_state == 0)
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("node_tips_1").ToString());
            return;
        }

        if ( MagicNet_AllowAttack() == false)
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("magic_net_37").ToString());
            return;
        }
        Attack_Magic_Net();
    }

    void Btn_Node_Massattack()
    {
        // Mass attack uses the same three checks, then opens the timer selection instead of
        // preparing a single march.
        if (DataMgr.Instance.LeagueData.SelfLeagueID <= 0)
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("aggregation_1").ToString());
            return;
        }

        if ( DataMgr.Instance.CSPointInfo.m_state == 0)
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("node_tips_1").ToString());
            return;
        }

        if ( MagicNet_AllowAttack() == false)
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("magic_net_37").ToString());
            return;
        }
        //大矿井集结时选攻击
        UIMgr.Instance.Open(EUIPage.UI_Battle_Mass_Select_Timer, null);
    }

    void BtnItemAttack()
	{
		// Hides the guide hand, attacks by point type and then closes. Dialog callbacks that run
		// after Close read the target from DataMgr, not from this panel.
		if (TaskGuideMgr.Instance.IsShowing) {
			TaskGuideMgr.Instance.Hide_Hand();
		}
		
		if (DataMgr.Instance.CSPointInfo.Ptype == PointType.type_tribecastle) {

            // A tribe castle can be attacked only while m_state is 0. Any other state shows a
            // notice.
            if (DataMgr.Instance.CSPointInfo.m_state == 0)
            {
                ReqResourceInfoOrOpenExpeditionSelect(march_Type.tribeCastle_go);
            }else
            {
                UIMgr.Instance.AddMainUINotify(I18N.T("prompt_1info_2"));
            }
		} else if (DataMgr.Instance.CSPointInfo.Ptype == PointType.type_monster) {
            // Same boss type lookup as Open_Detial_Info. Type 0 bosses, and any boss when the
            // player has a league, go straight to the detail request.
            string _typestr = ConfigMgr.Instance.getValue(DataMgr.Instance.CSPointInfo.castle_Army_ID, "type", "map_boss");
            // Bosses whose type is not "0" need a league. The dialog's callback opens the alliance
            // page.
            if (_typestr != "0" && DataMgr.Instance.UserData.LeagueID <= 0)
            {

                UIMgr.Instance.PopupDialog(this.GotoAlliance, new string[] { I18N.T("world_info_9"),
                    I18N.T("research_16"),
                    I18N.T("world_boss_21") });
                return;

            }else
            {
                NetMgr.Instance.UINetKingdomMap.Resource_detail_info_request(DataMgr.Instance.CSPointInfo.GridX,
                DataMgr.Instance.CSPointInfo.GridY, 0); 
            }
		} else if (DataMgr.Instance.CSPointInfo.Ptype == PointType.type_guildcastle) {
            // Attacks on friendly leagues ask for confirmation first. Any hostile attack also goes
            // through the peace-buff prompt, where choosing 1 proceeds.
            if (Is_MyFriend())
            {
                UIMgr.Instance.PopupDialog(this.OnCallback_L, new string[] { I18N.T("world_info_9"),
                    I18N.T("research_17"), I18N.T("research_16"), I18N.T("union_friendship_7") });
            }
            else
            {
                Attack_league_castle();
            }

        } else if (DataMgr.Instance.CSPointInfo.Ptype == PointType.type_Relic)
        {
            // Judge_Peace_Buff returns -1 when there is no buff to warn about. Any other value
            // asks for confirmation before attacking.
            if (UIUsefulTool.Judge_Peace_Buff() == -1)
            {
                this.RealAttackRelic();
            }
            else
            {
                UIMgr.Instance.PopupDialog((int select) =>
                {
                    if (select == 1)
                    {
                        this.RealAttackRelic();
                    }
                }, new string[] { I18N.T("alliance_administration_11_1"), I18N.T("research_btn_2"),
                    I18N.T("research_16"), I18N.T("magic_prompt_4") });
            }
        } else {

            // Player castles and any other point type share the friend check and the peace-buff
            // prompt.
            if (Is_MyFriend())
            {
                UIMgr.Instance.PopupDialog(this.OnCallback_P, new string[] { I18N.T("world_info_9"),
                    I18N.T("research_17"), I18N.T("research_16"), I18N.T("union_friendship_7") });
            }
            else
            {
                Attack_Player_Castle();
            }
		}
		Close();
	}

    void BtnItemResearch()
    {
        // Closes before requesting league technology base info for the alliance technology page.
        Close();
        NetMgr.Instance.NetMsgAllianceCastle.League_Technology_Base_Info_Request(EUIPage.UI_Alliance_Technology);

    }
    private void RealAttackRelic()
    {
        // Prepares an excavate march to the selected relic.
        march_pre_info _data = new march_pre_info();
        _data.KindomId = DataMgr.Instance.CSPointInfo.kingid;
        _data.Pos_X = DataMgr.Instance.CSPointInfo.GridX;
        _data.Pos_Y = DataMgr.Instance.CSPointInfo.GridY;
        _data.m_type = march_Type.excavate_relic_go;
        OpenMarchPrepareOrExpeditionSelect(_data);
    }

    private void OnCallback_L(int ret)
    {
        // Only choice 1 continues to the attack.
        if (ret == 1)
        {
            Attack_league_castle();
        }
    }

    private void Attack_league_castle()
    {
        // -1 from Judge_Peace_Buff skips the confirmation. In the dialog, choice 1 proceeds.
        if (UIUsefulTool.Judge_Peace_Buff() == -1)
        {
            this.RealAttackLeagueCastle();
        }
        else
        {
            UIMgr.Instance.PopupDialog((int select) =>
            {
                if (select == 1)
                {
                    this.RealAttackLeagueCastle();
                }
            }, new string[] { I18N.T("alliance_administration_11_1"), I18N.T("research_btn_2"),
                    I18N.T("research_16"), I18N.T("magic_prompt_4") });
        }
    }

    private void RealAttackLeagueCastle()
    {
        // Prepares a league-castle attack march at the selected grid.
        march_pre_info _data = new march_pre_info();
        _data.KindomId = DataMgr.Instance.CSPointInfo.kingid;
        _data.Pos_X = DataMgr.Instance.CSPointInfo.GridX;
        _data.Pos_Y = DataMgr.Instance.CSPointInfo.GridY;
        _data.m_type = march_Type.attack_league_go;
        OpenMarchPrepareOrExpeditionSelect(_data);
    }

    private void OnCallback_P(int ret)
    {
        if (ret == 1)
        {
            Attack_Player_Castle();
        }
    }

    private void Attack_Player_Castle()
    {
        if (UIUsefulTool.Judge_Peace_Buff() == -1)
        {
            this.RealAttackPlayerCastle();
        }
        else
        {
            UIMgr.Instance.PopupDialog((int select) =>
            {
                if (select == 1)
                {
                    this.RealAttackPlayerCastle();
                }
            }, new string[] { I18N.T("alliance_administration_11_1"), I18N.T("research_btn_2"),
                    I18N.T("research_16"), I18N.T("magic_prompt_4") });
        }
    }

    private void RealAttackPlayerCastle()
    {
        march_pre_info _data = new march_pre_info();
        _data.KindomId = DataMgr.Instance.CSPointInfo.kingid;
        _data.Pos_X = DataMgr.Instance.CSPointInfo.GridX;
        _data.Pos_Y = DataMgr.Instance.CSPointInfo.GridY;
        _data.m_type = march_Type.attack_go;
        OpenMarchPrepareOrExpeditionSelect(_data);
    }

    private void Attack_Magic_Net()
    {
        // Prepares a zone attack march at the selected node.
        march_pre_info _data = new march_pre_info();
        _data.KindomId = DataMgr.Instance.CSPointInfo.kingid;
        _data.Pos_X = DataMgr.Instance.CSPointInfo.GridX;
        _data.Pos_Y = DataMgr.Instance.CSPointInfo.GridY;
        _data.m_type = march_Type.zone_attack_go;
        OpenMarchPrepareOrExpeditionSelect(_data);
    }

    void BtnItemGetIntoCity()
	{
		// Enter city acts on the selected point. A null selection only closes.
		PointInfo _data = DataMgr.Instance.CSPointInfo;
		
		if (_data != null) {
			// Tapping the current castle asks the scene to enter it through an event. Any other
			// own castle needs a switch request first.
			if (_data.castle_Army_ID == DataMgr.CCastleGuid) {
				// Event value 1 requests city entry. Btn_Enter_Alliance dispatches the same event
				// with 2.
				EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.UI_TOUCH_ENTER_CITY, 1));
			}
			else {
				NetMgr.Instance.UINetCastleMsg.Send_Switch_City_Request(_data.castle_Army_ID);
			}
		}
		Close();
	}
	
	void BtnItemSpeedUp_Delete_Build()
	{
		if (TaskGuideMgr.Instance.IsShowing) {
			TaskGuideMgr.Instance.Hide_Hand();
		}
		// Looks up the current castle's demolition timer for this building. When no timer exists,
		// nothing opens and the panel still closes.
		BarInfo _info = DataMgr.Instance.GetCityTimeBarInfo(DataMgr.CCastleGuid, TimeQueueType.Delete_Build, (ulong)DataMgr.Instance.CSGridInfo.Build.BuildID);
		
		if (_info != null) {
			UIMgr.Instance.Open(EUIPage.UI_SpeedUp, new SpeedUIDataWithBarInfo(_info));
		}
		Close();
	}
	
	void BtnItemSpeedUp_City()
	{
		if (TaskGuideMgr.Instance.IsShowing) {
			TaskGuideMgr.Instance.Hide_Hand();
		}
		// Same lookup on the Building queue.
		BarInfo _info = DataMgr.Instance.GetCityTimeBarInfo(DataMgr.CCastleGuid, TimeQueueType.Building, (ulong)DataMgr.Instance.CSGridInfo.Build.BuildID);
		
		if (_info != null) {
			UIMgr.Instance.Open(EUIPage.UI_SpeedUp, new SpeedUIDataWithBarInfo(_info));
		}
		Close();
	}
	
	void BtnItemSpeedUp_March()
	{
		// Looks up the current castle's March queue entry by the selected march id.
		BarInfo _info = DataMgr.Instance.GetCityTimeBarInfo(DataMgr.CCastleGuid, TimeQueueType.March, DataMgr.Instance.CSmarchInfo.marchID);
		
		if (_info != null) {
			UIMgr.Instance.Open(EUIPage.UI_SpeedUp, new SpeedUIDataWithBarInfo(_info));
		} 
		Close();
	}
	#endregion 建筑部分
	
//***************************************************
	/// <summary>
	/// 魔法搜索
	/// </summary>
	void BtnItemOpenMagicUI()
	{
		// Closes first. The remaining work is checks and a request.
		Close();

		// A player without a mage tower in the current castle gets a notice dialog and no request
		// is sent.
		if (DataMgr.Instance.GetCityBuildCountByType(DataMgr.CCastleGuid, BuildingType.btype_mage_tower) == 0) {
            UIMgr.Instance.PopupDialog(null, new string[] { I18N.T("world_info_9"), I18N.T("research_16"), I18N.T("prompt_1info_3") });
			return ;
		}

        Vctor2 vec = new Vctor2(DataMgr.Instance.CSPointInfo.GridX, DataMgr.Instance.CSPointInfo.GridY);
        // LandBuildingInfo must hold an entry for the selected grid. Its castle id becomes the
        // magic target.
        uint castleId = DataMgr.Instance.LandBuildingInfo[vec].castle_Army_ID;
        NetMgr.Instance.UINetMagicMsg.magic_targert_castleID = castleId;

        //判断是否为自己主城
        if (DataMgr.Instance.CastlesInfo.Find(x => x.GUID == castleId) == null)
        {
            // For a castle that is not the player's, the current castle's buff list is checked
            // against four ids. Finding any of them asks for confirmation before the request.
            var curUserCastle = DataMgr.Instance.GetCurCastleInfo();
            var castleFeaturesId = curUserCastle.CityBuffList;
            int ret = castleFeaturesId.FindIndex((x) =>
            {
                return
                 x == 20101 ||
                 x == 20102 ||
                 x == 20103 ||
                 x == 20104;
            });
            if (ret == -1)
            {
                NetMgr.Instance.UINetMagicMsg.Get_castle_Magicinfo_Request(vec);
            }
            else
            {
                UIMgr.Instance.PopupDialog((select) =>
                {
                    if (select == 1)
                    {
                        NetMgr.Instance.UINetMagicMsg.Get_castle_Magicinfo_Request(vec);
                    }
                }, new string[] { I18N.T("alliance_administration_11_1"), I18N.T("research_btn_2"), I18N.T("research_16"), I18N.T("magic_prompt_4") });
            }
        }else
        {
            NetMgr.Instance.UINetMagicMsg.Get_castle_Magicinfo_Request(vec);
        }
    }

	/// <summary>
	/// 大矿井集结
	/// </summary>
    void BtnItemOpenMassUI()
    { 
    }

	/// <summary>
	/// 分城占领，类似于行军数量超出提示 
	/// </summary>
	void Kick_OnCallback(int ret)
	{
		// Choice 1 continues. A full march queue shows a notice; otherwise the mass time choice
		// opens.
		if (ret == 1) {
			
			//数量为否达上线
			if (DataMgr.Instance.GetCityTimeQueue(DataMgr.CCastleGuid, TimeQueueType.March).HasOverMaxNum()) {
				UIMgr.Instance.PopupDialog(null, new string[] { I18N.T("world_info_9"), I18N.T("research_16"), I18N.T("prompt_1info_4") });
				return ;
			}

			//大地图集结时选时间
            UIMgr.Instance.Open(EUIPage.UI_Mass_ChoiceTime);
				
		}
	}

	/// <summary>
	/// 迁城
	/// </summary>
	void move_castle()
	{
        // Move_Castle_Model holds the placement mode for the map: 2 moves the castle, 5 creates a
        // city and 1 moves the league castle. BtnItemCreatCity and BtnMove_AllianceCastle open the
        // moved panel with the same value.
        KindomSceneMgr.Instance.Move_Castle_Model = 2;

        //此处判断是否能使用迁城符
        NetMgr.Instance.UINetMagicMsg.If_Cards_Can_Used_Request(10029,10059);

        // Moves the camera to the selected grid in the current kingdom.
        UnityEngine.UnityEngineExtends.Click_Btn_GotoTar(DataMgr.CKingID, DataMgr.Instance.CSPointInfo.GridX, DataMgr.Instance.CSPointInfo.GridY);
		Close();
	}
	
	/// <summary>
	/// 建城
	/// </summary>
	void BtnItemCreatCity()
	{
		// The camera moves before the placement mode is set and the moved panel opens.
		UnityEngine.UnityEngineExtends.Click_Btn_GotoTar(DataMgr.CKingID, DataMgr.Instance.CSPointInfo.GridX, DataMgr.Instance.CSPointInfo.GridY);
        KindomSceneMgr.Instance.Move_Castle_Model = 5;
        UIMgr.Instance.Open(EUIPage.UI_TouchPanel_Moved, 5);
		Close();
	}

	/// <summary>
	/// 创建联盟城市
	/// </summary>
	void BtnCreat_AllianceCastle()
	{
		// A league castle can be created only when league gold covers the creation cost. Otherwise
		// a notice is shown and the popup stays open.
		if (DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueGold >= DataMgr.Instance.AlliaCasDataMgr.Creat_Castle_Cost)
        {
            // This handler opens the moved panel with 4 and leaves the touch panel open.
            UIMgr.Instance.Open(EUIPage.UI_TouchPanel_Moved, 4);
        } else {
            UIMgr.Instance.AddMainUINotify(I18N.T("union_4"));
            return;
        }
	}
	void BtnMove_AllianceCastle()
	{
		KindomSceneMgr.Instance.Move_Castle_Model = 1;
        UnityEngine.UnityEngineExtends.Click_Btn_GotoTar(DataMgr.CKingID, DataMgr.Instance.CSPointInfo.GridX, DataMgr.Instance.CSPointInfo.GridY);
        // Close runs before the moved panel opens.
        Close();
		UIMgr.Instance.Open(EUIPage.UI_TouchPanel_Moved, 1);
	}

	/// <summary>
	/// 联盟资源捐献
	/// </summary>
	void Btn_Alliance_Donation()
	{
		Close();
        NetMgr.Instance.NetMsgAllianceCastle.League_Donate_Info_Request(0, EUIPage.UI_Alliance_Donate_Res);
	}

	void Btn_Alliance_Check()
	{
        // Opens the tapped league's main page without closing.
        UIMgr.Instance.Open(EUIPage.UI_AllianceMain, DataMgr.Instance.CSPointInfo.league_id);
	}

	void Btn_Recon_Request()
	{
        // Recon opens its page, closes this panel and then requests the scout cost, both directly
        // and from the dialog.
        var curUserCastle = DataMgr.Instance.GetCurCastleInfo();
        var castleFeaturesId = curUserCastle.CityBuffList;
        // Scouting checks the same four buff ids and asks for confirmation before opening the
        // recon request.
        int ret = castleFeaturesId.FindIndex((x) =>
        {
            return
             x == 20101 ||
             x == 20102 ||
             x == 20103 ||
             x == 20104;
        });
        if (ret == -1)
        {
            UIMgr.Instance.Open(EUIPage.UI_Recon_Request, DataMgr.Instance.CSPointInfo);
            Close();
            ReconMgr.Instance.send_scout_consume_request();
        }
        else
        {
            UIMgr.Instance.PopupDialog((select) =>
            {
                if (select == 1)
                {
                    UIMgr.Instance.Open(EUIPage.UI_Recon_Request, DataMgr.Instance.CSPointInfo);
                    Close();
                    ReconMgr.Instance.send_scout_consume_request();
                }
            }, new string[] { I18N.T("alliance_administration_11_1"), I18N.T("research_btn_2"),
                    I18N.T("research_16"), I18N.T("magic_prompt_4") });
        }
	}

	void Btn_Enter_Alliance()
	{
       Close();
       // Closes before dispatching the enter event with value 2.
       EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.UI_TOUCH_ENTER_CITY, 2));
	}
	/***************************************************/

	/// <summary>
	/// 加入收藏
	/// </summary>
	void OpenAddPanel()
	{
		// A point that is already bookmarked at the same kingdom and coordinates is rejected with
		// a notice. Otherwise the bookmark is raised as an event.
		foreach (CollInfo item in DataMgr.Instance.CollListInfo.Values)
		{
			if (item.kingid == DataMgr.Instance.CSPointInfo.kingid && item.xID == DataMgr.Instance.CSPointInfo.GridX && DataMgr.Instance.CSPointInfo.GridY == item.yID)
			{
                UIMgr.Instance.AddMainUINotify(I18N.T("prompt_1info_5"));
                return;
			}
		}
    	// The bookmark name is grid_name as the point handler stored it. For a foreign stationed
    	// march, it is empty.
    	var _data = new CollInfo { cName = DataMgr.Instance.CSPointInfo.grid_name, kingid = DataMgr.Instance.CSPointInfo.kingid, xID = DataMgr.Instance.CSPointInfo.GridX, yID = DataMgr.Instance.CSPointInfo.GridY };
		EventMgr.Instance.DispatchEvent(new CoreEvent<CollInfo>((int)ECoreEventType.UI_COLLECT_MARK_ADD, _data));
	}
	
	
	/// <summary>
	/// X坐标的最小位置.
	/// </summary>
	float Get_X_Min()
	{
	    // The left bound moves the screen's left edge in by the left offset plus half the popup
	    // width. For a screen width of 1280: -640 + 80 + 181 = -379.
	    return -Constants.Screen_Weight/2f + m_Off_Pos_L + m_UI_Weight/2;
	}

	/// <summary>
	/// X坐标的最大位置.
	/// </summary>
	float Get_X_Max()
	{
	    // The right bound works the same way from the right edge. For a width of 1280: 640 - 60 -
	    // 181 = 399.
	    return Constants.Screen_Weight/2f - m_Off_Pos_R - m_UI_Weight/2;
	}

    /// <summary>
    /// Y坐标的最小位置.
    /// </summary>
    float Get_Y_Min()
    {
        // The lower bound keeps room for the bottom offset and the label's minimum height. For a
        // height of 1136: -568 + 282 + 71 = -215.
        return -Constants.Screen_Height / 2f + m_Off_Pos_D + m_UI_Min_Height;
    }

    /// <summary>
    /// Y坐标的最大位置.
    /// </summary>
    float Get_Y_Max()
    {
        // The upper bound keeps room for the top offset and the full fan height. For a height of
        // 1136: 568 - 210 - 238 = 120.
        return Constants.Screen_Height / 2f - m_Off_Pos_U - m_UI_Max_Height;
    }

    void Set_UI_Opend_State ()
    {
        // Invoked by name from ShowPopup after its delay.
        is_UI_Opend = true;
    }

    /// <summary>
    /// 判断是否出界，是则返回值.
    /// </summary>
    Vctor2 UI_PosX_is_Legal ()
    {
        // Each axis reports -1 below the minimum, 1 above the maximum and 0 inside, based on the
        // popup's local position.
        int _x_state = 0;
        int _y_state = 0;
        
        if (PopupWindow.transform.localPosition.x < m_X_Min_Pos) {
            _x_state = -1;
        } else if (PopupWindow.transform.localPosition.x > m_X_Max_Pos) {
            _x_state = 1;
        }

        if (PopupWindow.transform.localPosition.y < m_Y_Min_Pos) {
            _y_state = -1;
        } else if (PopupWindow.transform.localPosition.y > m_Y_Max_Pos) {
            _y_state = 1;
        }

        return new Vctor2(_x_state, _y_state);
    }

    /// <summary>
    /// 判断地块是否允许建城.
    /// </summary>
    bool Judge_Creat_ACastle ()
    {
        // Checks that a castle footprint around the selected grid is free: not on a map edge, and
        // with no LandBuildingInfo entry in the cells checked below.
        int _x = DataMgr.Instance.CSPointInfo.GridX;
        int _y = DataMgr.Instance.CSPointInfo.GridY;
        // Grid coordinates 0 and 1023 on either axis are map edges, so a castle cannot be placed
        // there.
        switch (_x)
        {
            case 0:
            case 1023:
                return false;
        }
        if (_y == 0 || _y == 1023) {
            return false;
        }

        Vctor2 _vec;
        // x
        for (int i=_x-2; i<_x+3; i++) {
            // Covers columns x-2 to x+2. The outer two check y-1 to y+1 and the centre checks y-2
            // to y+2. The other two check four cells shifted by x%2: y-2 to y+1 for even x, and
            // y-1 to y+2 for odd x.
            if (i - _x == 2 || i - _x == -2) { 
                for (int j=_y-1; j<_y+2; j++) {
                    _vec = new Vctor2(i, j);
                    if (DataMgr.Instance.LandBuildingInfo.ContainsKey(_vec) || KindomSceneMgr.Instance.Judge_Grid_Type(_x, _y) < 0) {
                        return false;
                    }
                }
            } else if (i - _x == 0) {
                for (int j = _y - 2; j < _y + 3; j++){
                    _vec = new Vctor2(i, j);
                    if (DataMgr.Instance.LandBuildingInfo.ContainsKey(_vec) || KindomSceneMgr.Instance.Judge_Grid_Type(_x, _y) < 0) {
                        return false;
                    }
                }
            } else {
                for (int j=_y-2+_x%2; j<_y+2+_x%2; j++) {
                    _vec = new Vctor2(i, j);
                    if (DataMgr.Instance.LandBuildingInfo.ContainsKey(_vec) || KindomSceneMgr.Instance.Judge_Grid_Type(_x, _y) < 0) {
                        return false;
                    }
                }
            }
        }

        return true;
    }

    void Btn_union_details()
    {
        Close();
        // Opens the player's own league page, not a page chosen by the tapped building.
        UIMgr.Instance.Open(EUIPage.UI_AllianceMain, DataMgr.Instance.LeagueData.SelfLeagueID);
    }

    void Btn_union_build_manage()
    {
        Close();
        UIMgr.Instance.Open(EUIPage.UI_AllianceBuildMgr);
    }

    void Bnt_Alliance_War()
    {
        Close();
        // Closes before asking for the league fight list with 0.
        NetMgr.Instance.NetMsgAllianceCastle.Get_League_Fight_List_Request(0);
    }

    void Bnt_Alliance_Relation()
    {
        Close();
        UIMgr.Instance.Open(EUIPage.UI_Alliance_Hostile);
    }

    void Bnt_Union_Res_Situation()
    {
        Close();
        NetMgr.Instance.NetMsgAllianceCastle.Outside_Resource_Request();
    }

    void Bnt_Union_Donate_Res()
    {
        Close();
        // Same donation info request as Btn_Alliance_Donation with 0. Bnt_Union_Donate_Item uses 1
        // and its own page.
        NetMgr.Instance.NetMsgAllianceCastle.League_Donate_Info_Request(0, EUIPage.UI_Alliance_Donate_Res);
    }

    void Bnt_Union_Donate_Item()
    {
        Close();
        NetMgr.Instance.NetMsgAllianceCastle.League_Donate_Info_Request(1, EUIPage.UI_Alliance_Donate_Item);
    }
    void Bnt_Union_Task()
    {
        Close();
		// Closes before requesting the alliance daily tasks.
		DailyTaskMgr.Instance.Get_Daily_Task_Request(TaskType.AllianceTask);
    }

    void Bnt_Union_Donate_Statistics()
    {
        Close();
        UIMgr.Instance.Open(EUIPage.UI_Alliance_Donate_Statistic, null);
    }

    void Btn_Union_Technology()
    {
        Close();
        NetMgr.Instance.NetMsgAllianceCastle.League_Technology_Base_Info_Request(EUIPage.UI_Alliance_Technology);
    }

    void OpenAllShop()
    {
        Close();
        // The shop page opens before its item list is requested.
        UIMgr.Instance.Open(EUIPage.UI_AllianceShop);
        AllianceShopMgr.Instance.c2s_league_build_shop_list_request();
    }
    
    #region 发送指定遗迹详情
    void Check_Relic_Detial()
    {
        // Relic detail reuses the resource detail request with flag 0.
        NetMgr.Instance.UINetKingdomMap.Resource_detail_info_request(DataMgr.Instance.CSPointInfo.GridX, DataMgr.Instance.CSPointInfo.GridY, 0);
    }
    #endregion
    #region 挖掘遗迹详情
    void Excavate_Relic_Detial()
    {
        // Without a stationed march, the handling popup opens with the relic's id, level and life
        // values. With one, the expedition picker runs the same popup as its source action.
        if (DataMgr.Instance.StationStayMarchInfo == null)
        {
            Hand_Holy_Info m_data = new Hand_Holy_Info();
            m_data.m_Type = 0;
            m_data.Relic_Type_id = DataMgr.Instance.CSPointInfo.m_Relic_id;
            m_data.Relic_level = DataMgr.Instance.CSPointInfo.m_Relic_Level;
            m_data.cur_num = DataMgr.Instance.CSPointInfo.m_cur_life;
            m_data.total_num = DataMgr.Instance.CSPointInfo.m_total_life;
            UIMgr.Instance.Open(EUIPage.UI_Holy_handlingPOP, m_data);
        }
        else
        {
            march_pre_info _data = new march_pre_info();
            _data.m_type = march_Type.excavate_relic_go;
            _data.KindomId = DataMgr.Instance.CSPointInfo.kingid;
            _data.Pos_X = DataMgr.Instance.CSPointInfo.GridX;
            _data.Pos_Y = DataMgr.Instance.CSPointInfo.GridY;
            UIMgr.Instance.Open(EUIPage.UI_Expedition_Select, new ExpeditionInfo()
            {
                PreInfo = _data,
                DoSrcAction = () =>
                {
                    Hand_Holy_Info m_data = new Hand_Holy_Info();
                    m_data.m_Type = 0;
                    m_data.Relic_Type_id = DataMgr.Instance.CSPointInfo.m_Relic_id;
                    m_data.Relic_level = DataMgr.Instance.CSPointInfo.m_Relic_Level;
                    m_data.cur_num = DataMgr.Instance.CSPointInfo.m_cur_life;
                    m_data.total_num = DataMgr.Instance.CSPointInfo.m_total_life;
                    UIMgr.Instance.Open(EUIPage.UI_Holy_handlingPOP, m_data);
                }
            });
        }
    }
    #endregion

    bool Is_MyFriend()
    {
        // A player without a league never matches, so the result is false.
        if (DataMgr.Instance.UserData.LeagueID != 0)
        {
            for (int i = 0; i < DataMgr.Instance.AlliaCasDataMgr.m_Friendly_League_List.Count; i++)
            {
                if (DataMgr.Instance.CSPointInfo.league_id == DataMgr.Instance.AlliaCasDataMgr.m_Friendly_League_List[i])
                {
                    return true;
                }
            }
        }
        return false;
    }

    bool MagicNet_AllowAttack()
    {
        // Nodes below level 2 can always be attacked. Higher nodes need the alliance to occupy one
        // of the zones listed in the node's higher_level config.
        if (DataMgr.Instance.CSPointInfo.m_Relic_Level >= 2)
        {
            uint occupy_area_id = DataMgr.Instance.CSPointInfo.m_Relic_id;
            List<int> unlock = UnityEngine.UnityEngineExtends.GetStrSplit(ConfigMgr.Instance.getValue(occupy_area_id, "higher_level", "map_zone_node"));
            for (int i = 0; i < unlock.Count; i++)
            {
                for (int j = 0; j < DataMgr.Instance.AlliaCasDataMgr.List_Zone_Occupy.Count; j++)
                {
                    if (DataMgr.Instance.AlliaCasDataMgr.List_Zone_Occupy[j] == unlock[i])
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// 在指定按钮上显示引导
    /// </summary>
    /// <param name="e"></param>
    void Show_Guide_On_Btn(CoreEvent<string> e)
    {
        // Without BtnRoot, the highlight is cleared with null so the guide is not left pointing at
        // nothing.
        if (!BtnRoot)
        {
            EventSysteam.RaiseTransformHandler(null);
            Log.ETag(GetType().Name, "BtnRoot为空");
            return;
        }
        // e.Data is the button id that AddBtn gave the clone.
        var childT = BtnRoot.transform.Find(e.Data);
        // 999 is the depth passed on when the button has no UISprite.
        int depthValue = 999;
        if (childT != null)
        {
            var sT = childT.GetComponent<UISprite>();
            if (sT == null)
            {
                Log.ETag(GetType().Name, "获取UISprite失败");
            }
            else
            {
                depthValue = sT.depth;
            }
            TaskGuideMgr.Instance.GetLargeHandle(LargeGuideHandler.HandleStyle.TouchPanel, depthValue, childT);//发送消息到上层进行引导操作        
        }
        // The highlight target is the button name without its first character.
        EventSysteam.RaiseTransformHandler(BtnRoot.transform.Find(e.Data.Substring(1)));//背景console灰度
    }
}
