/*
 * Builds the popup for constructing or upgrading a city building: it lists the requirements with
 * met or unmet marks, the gains of the next level, and the build, instant-finish and demolish
 * actions. Open requests the UI asset, and fillContent binds the widgets, fills the list for
 * building pops and sends a request for the actual needs. FillResourceGrid sets four requirement
 * flags that SetResGridHead reads to pick the warning text and enable or disable the buttons.
 * SetImmediateData, called on event 221, later fills in the gold cost and real time. Each list row
 * is made by configuring one template row and then cloning it into the grid.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
/// <summary>
/// 升级建造通用ui
/// |--Title
/// |--Require(资源内容)
/// |----ScrollView
/// |------Grid
/// |--CanBuild
/// </summary>
public class UIBuildingPop : UIBase
{
    #region UI参数
    /// <summary>
    /// Name of the prefab asset loaded from the "ui.ab" bundle in Open.
    /// </summary>
    private readonly string UIAssetName = "BuildingPopUI";
    //b_title
    private UILabel goldLabel;
    /// <summary>
    /// Widgets bound by path in InitFields; they stay null until InitFields has run.
    /// </summary>
    private UILabel lbl_Title;
    private UIButton Btn_Return;//btn_title
    private UISprite BuildPic;
    //b_body
    private UIGrid RequireListGrid;
    //资源列表
    private GameObject RequireListItem;
    //标题
    private GameObject RequireTitle;
    /// <summary>
    /// These ResListItem_* fields point into the RequireListItem template, not into the cloned
    /// rows, so changing them changes only the rows cloned afterwards.
    /// </summary>
    private UILabel ResListItem_Name;
    private UISprite ResListItem_Pic;
    private UISprite ResListItem_Pic_Build;
    private UILabel ResListItem_content;
    private GameObject ResListItem_right;
    private GameObject ResListItem_YorN;
    private UIButton ResListItem_btn;
    private UILabel ResListItem_lbl;
    //down
    private GameObject ResBottomBtns;
    /// <summary>
    /// Bottom demolish and detail buttons; they get click handlers only on the upgrade path.
    /// </summary>
    private UIButton Btn_Destroy;//btn_Destroy
    private UIButton Btn_Detail;
    private UILabel Btn_Destroy_Lable;
    private UILabel Btn_Detail_Lable;
    private GameObject CanBuild;
    private UIButton Btn_ImmBuild;//btn_build
    private UIButton Btn_Build;//btn_build

    //-------底部提示是否可创建--------
    private UILabel Lbl_Waring;
    /// <summary>
    /// Holds the original and the real build time; it is hidden until every requirement is met.
    /// </summary>
    private GameObject TimeView;
    private UILabel ResHead_OrigTime;
    private UILabel ResHead_TrueTime;

    /// <summary>
    /// Demolish confirmation panel with its item count, price and move time.
    /// </summary>
    private GameObject DestoryPan;
    private UILabel DesItemNum;
    private UILabel DesPrice;
    private UILabel MoveTime;
    private UIButton Btn_DesClose;
    private UIButton Btn_DesMove;
    private UIButton Btn_DesBuy;
    #endregion
    /// <summary>
    /// Pop arguments cast from m_Data in fillContent; ObjID, OpenType and IsCreat drive every
    /// branch that follows.
    /// </summary>
    private BuildPopData PopData;
    //每项需要的参数,建筑准备ID
    private int OptionID;
    //建造建筑等级
    private UILabel BuildLevle;
    private int MaxLength = 340;//资料下拉可移动最大距离
    #region 各项"建造/研究"能否创建
    /// <summary>
    /// Requirement flags set in FillResourceGrid: city level, prerequisite buildings, resources and
    /// items. SetResGridHead reads them, so they must be set before it runs.
    /// </summary>
    private bool BPreCity = true;
    private bool BPreBuild = true;
    private bool BResPre = true;
    private bool BItemPre = true;
    #endregion
    /// <summary>
    /// Config column names read in order by FillResourceGrid; the index of each name picks its
    /// branch there.
    /// </summary>
    private string[] ResItemNames;
    public UIBuildingPop()
    { }
    /// <summary>
    /// Closes the popup only when IsMax() returns true; otherwise the back action is ignored.
    /// </summary>
    public override void ClickReturnBack()
    {
        if (!IsMax())
        {
            return;
        }
        Btn_CloseUIPanel();
    }
    /// <summary>
    /// 二级窗口初始化
    /// </summary>
    public override void Open(UIData uidata, object data = null)
    {
        // Runs the base open before the asset request, so m_Data is in place when the content is
        // filled.
        base.Open(uidata, data);
        
        // Requests the popup prefab from the "ui.ab" bundle with onLoadRes as the callback.
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }
    protected override void addEventListener()
    {
        // The handlers for event 221 and the gold update are added here and removed in
        // removeEventListener; both sides must stay paired.
        EventMgr.Instance.AddEventListener<ImmediateData>(
            221, SetImmediateData);
        EventSysteam.UpdateUserGold += ShowGold;
    }

    /// <summary>
    /// Binds the widgets first, because every later step uses the fields set in InitFields.
    /// </summary>
    protected override void fillContent()
    {    
        InitFields();
        PopData = (m_Data as BuildPopData);
        if (PopData != null)
        {
            // The requirement list and ResItemNames are set only for building pops; other open
            // types skip straight to the server request.
            if (PopData.OpenType == TimeQueueType.Building)
            {
                ResItemNames = new string[]{"citylevel","preb1","preb2",
                    "item","itemnum","food","wood","stone","iron","sliver"};
                FillResourceGrid(PopData.IsCreat);
            }
            // OptionID is assigned only inside FillResourceGrid, so for building pops this request
            // carries the level-adjusted row ID.
            NetMgr.Instance.UINetCastleMsg.Send_GetactualNeed_Request(DataMgr.CCastleGuid, PopData.OpenType, OptionID, 0);
        }
        else
        {
            Log.ETag("ui", "popData为空");
        }
    }
    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<ImmediateData>(
            221, SetImmediateData);
        EventSysteam.UpdateUserGold -= ShowGold;
    }
    /// <summary>
    /// Clears the widget references and pop data before the base class disposes.
    /// </summary>
    public override void Dispose()
    {
  
        lbl_Title = null;
        Btn_Return = null;
        BuildPic = null;
        RequireListGrid = null;
        RequireListItem = null;
        RequireTitle = null;
        ResListItem_Name = null;
        ResListItem_Pic = null;
        ResListItem_content = null;
        ResListItem_right = null;
        ResListItem_YorN = null;
        ResListItem_btn = null;
        ResBottomBtns = null;
        Btn_Destroy = null;
        Btn_Detail = null;
        Btn_Destroy_Lable = null;
        Btn_Detail_Lable = null;
        CanBuild = null;
        Btn_ImmBuild = null;
        Btn_Build = null;
        Lbl_Waring = null;
        TimeView = null;
        ResHead_OrigTime = null;
        ResHead_TrueTime = null;
        DestoryPan = null;
        DesItemNum = null;
        DesPrice = null;
        MoveTime = null;
        Btn_DesClose = null;
        Btn_DesMove = null;
        Btn_DesBuy = null;
        PopData = null;
        base.Dispose();
    }

    #region Btn_Event


    /// <summary>
    /// 注册components
    /// </summary>
    private void InitFields()
    {
        // 金币充值按钮
        BtnCharge = getElement<UIButton>("Build/Title/Btn_Charge");
        // ShowGold ignores its argument, so 0 here only triggers a refresh from the stored user
        // gold.
        goldLabel = getElement<UILabel>(BtnCharge.transform, "Label");
        ShowGold(0);
        // A click on the dark background behind the demolish panel closes it, just like btn_Close.
        UIEventListener.Get(getChild("DestoryPan/Black_bg").gameObject).onClick = (go) =>
        {
            CloseDesPanel();
        };
        lbl_Title = getElement<UILabel>("Build/Title/lbl_Title");
        Btn_Return = getElement<UIButton>("Build/Title/btn_Close");
        BuildPic = getElement<UISprite>("Build/spr_BuildPic");
        RequireListGrid = getElement<UIGrid>("Build/ScrollView/Grid");
        RequireListItem = getChild("Build/ResListItem").gameObject;
        RequireTitle = getChild("Build/TitleItem").gameObject;

        Transform tran = RequireListItem.transform;
        ResListItem_Name = getElement<UILabel>(tran, "lbl_Name");
        ResListItem_Pic = getElement<UISprite>(tran, "spr_Res");
        ResListItem_Pic_Build = getElement<UISprite>(tran, "spr_Build");
        // The building-icon slot is hidden by default; SetResListItemInfo shows it only for rows
        // of type 1.
        ResListItem_Pic_Build.gameObject.SetActive(false);
        ResListItem_content = getElement<UILabel>(tran, "lbl_Num");
        ResListItem_right = getChild(tran, "rightside").gameObject;
        Transform ltran = ResListItem_right.transform;
        ResListItem_YorN = getChild(ltran, "spr_YorN").gameObject;
        ResListItem_btn = getElement<UIButton>(ltran, "btn_Get");
        ResListItem_lbl = getElement<UILabel>(ResListItem_btn.transform, "lbl_Name");
        tran = getChild("Build/ButtonItem");
        ResBottomBtns = tran.gameObject;
        Btn_Destroy = getElement<UIButton>(tran, "btn_Destroy");
        Btn_Detail = getElement<UIButton>(tran, "btn_Detail");
        Btn_Destroy_Lable = getElement<UILabel>(tran, "btn_Destroy/Label");
        Btn_Detail_Lable = getElement<UILabel>(tran, "btn_Detail/Label");
        Btn_Destroy_Lable.text = I18N.T("btn_build_5");
        Btn_Detail_Lable.text = I18N.T("btn_build_6");
        CanBuild = getChild("Build/CanBuild").gameObject;
        Btn_ImmBuild = getElement<UIButton>(CanBuild.transform, "btn_ImmBuild");

        Btn_Build = getElement<UIButton>(CanBuild.transform, "btn_Build");

        // Shared path prefix for the two time labels inside TimeView.
        const string str = "Build/CanBuild/TimeView/";
        Lbl_Waring = getElement<UILabel>("Build/CanBuild/lbl_Warning");
        TimeView = getChild("Build/CanBuild/TimeView").gameObject;
        ResHead_OrigTime = getElement<UILabel>(str + "lbl_OrgTNum");
        ResHead_TrueTime = getElement<UILabel>(str + "lbl_RealTNum");

        DestoryPan = getChild("DestoryPan").gameObject;
        DesItemNum = getElement<UILabel>("DestoryPan/lbl_HasNum");
        MoveTime = getElement<UILabel>("DestoryPan/btn_Move/lbl_Time");
        Btn_DesClose = getElement<UIButton>("DestoryPan/btn_Close");
        Btn_DesMove = getElement<UIButton>("DestoryPan/btn_Move");
        Btn_DesBuy = getElement<UIButton>("DestoryPan/btn_Buy");

        BuildLevle = getElement<UILabel>("Build/Lab_BuildLV");

        getElement<UILabel>(DestoryPan.transform, "lbl_Has").text = I18N.T("union_50");
        getElement<UILabel>(DestoryPan.transform, "lbl_Hree").text = I18N.T("27");
        // ShowKey and Btn_ItemDestoryBuild run after DestoryPan, Btn_ImmBuild, Btn_Build and
        // Btn_DesBuy are bound, because both read those fields.
        ShowKey();
        setButtonClickEvent(Btn_Return, this, "Btn_CloseUIPanel");
        setButtonClickEvent(Btn_DesClose, this, "CloseDesPanel");
        setButtonClickEvent(Btn_DesMove, this, "Btn_DestroyBuild");

        Btn_ItemDestoryBuild();
    }
    /// <summary>
    /// Marks the detail list as a technology view before opening it with the pop's TechData.
    /// </summary>
    private void BtnEvent_PopInfo()
    {
        DataMgr.Instance.dasType = Des_Type.Technology;

        UIMgr.Instance.Open(EUIPage.UI_DetailList, PopData.TechData);
    }
    /// <summary>
    ///显示静态key的内容
    /// </summary>
    private void ShowKey()
    {
        // Fills the static localized texts of the demolish panel, the time view and the two build
        // buttons. SetResGridHead may later replace the build button labels.
        UILabel tempLb = getElement<UILabel>(DestoryPan.transform, "temp_BG/PosName");
        tempLb.text = I18N.T("build_dismantle_1");

        tempLb = getElement<UILabel>(DestoryPan.transform, "lbl_Title1");
        tempLb.text = I18N.T("build_dismantle_2");

        tempLb = getElement<UILabel>(DestoryPan.transform, "lbl_Title2");
        tempLb.text = I18N.T("build_dismantle_4");

        tempLb = getElement<UILabel>(DestoryPan.transform, "lbl_Tips1");
        tempLb.text = I18N.T("build_dismantle_3");

        tempLb = getElement<UILabel>(DestoryPan.transform, "lbl_Tips2");
        tempLb.text = I18N.T("build_dismantle_5");

        tempLb = getElement<UILabel>(DestoryPan.transform, "btn_Move/lbl_Name");
        tempLb.text = I18N.T("build_dismantle_2");

        tempLb = getElement<UILabel>(DestoryPan.transform, "btn_Buy/lbl_Name");
        tempLb.text = I18N.T("btn_buyandsue");

        tempLb = getElement<UILabel>("Build/CanBuild/TimeView/lbl_OrgTime");
        tempLb.text = I18N.T("research_1");

        tempLb = getElement<UILabel>("Build/CanBuild/TimeView/lbl_RealTime");
        tempLb.text = I18N.T("research_2");

        tempLb = getElement<UILabel>(Btn_ImmBuild.transform, "Label");
        tempLb.text = I18N.T("btn_build_2");
        tempLb = getElement<UILabel>(Btn_Build.transform, "Label");
        tempLb.text = I18N.T("btn_build_1");
    }
    /// <summary>
    /// For Develop pops a loading indicator is shown before the close; PopData must be non-null
    /// here.
    /// </summary>
    public void Btn_CloseUIPanel()
    {
        if (PopData.OpenType == TimeQueueType.Develop)
        {
            tItemInfo.ShowLoading();
        }
        Close();
    }

    /// <summary>
    /// Closes the parent page as well: the technology page for Develop pops, otherwise the building
    /// list if it is open.
    /// </summary>
    public void Btn_CloseAllUIPanel()
    {
        if (PopData.OpenType == TimeQueueType.Develop)
        {
            UIMgr.Instance.Close(EUIPage.UI_Technology);
        }
        else
        {
            var mainUI =UIMgr.Instance.GetPage(EUIPage.UI_BuildingList);
            if (mainUI!=null)
                UIMgr.Instance.Close(EUIPage.UI_BuildingList);
        }
        Close();
    }
    /// <summary>
    /// Reads the building's "buildingtype" column, casts it to BuildingType and asks ConfigMgr for
    /// that type's level cap.
    /// </summary>
    private int GetBuildMaxLv(int buildID)
    {
        var command = ConfigMgr.Instance.getLine(buildID, "city_building");
        string buildingType = command["buildingtype"];
        int maxLv = ConfigMgr.Instance.GetBuildMaxLv((BuildingType)int.Parse(buildingType));
        return maxLv;
    }
    /// <summary>
    /// Returns true when the selected grid building has reached its cap. It then swaps the build
    /// buttons for the max-level badge and wires up the demolish and detail buttons, so the caller
    /// stops filling the list.
    /// </summary>
    private bool CheckMaxlv(Dictionary<string, Dictionary<string, string>> tableBuild)
    {
        bool bLv = false;
        int maxLv = GetBuildMaxLv(DataMgr.Instance.CSGridInfo.Build.BuildID);
        int nowBuildLv = DataMgr.Instance.CSGridInfo.Build.BuildLv;
        if (nowBuildLv >= maxLv)
        {
            bLv = true;
            Btn_Build.gameObject.SetActive(false);
            Btn_ImmBuild.gameObject.SetActive(false);
            var tran = this.getElement<Transform>("Build/maxLv");
            tran.gameObject.SetActive(true);
            var full = this.getElement<Transform>(tran,"Full");
            full.gameObject.SetActive(true);
            // The effect's render queue is set 0.1 s later to one above the sprite's draw call
            // queue, so it draws over the badge. The callback does nothing if the popup has been
            // destroyed or hidden meanwhile.
            if (full.FindChild("FX_full")){
                TimerMgr.Instance.AddTimer(() =>
                {
                    if (this.transform == null || !this.gameObject.activeSelf)return false;
                    full.FindChild("FX_full").SetMaterialRenderQueue(full.GetComponent<UISprite>().drawCall.renderQueue + 1);
                    return false;
                }, 0.1f);
            }
            //满级，注册拆除和详情按钮事件
            setButtonClickEvent(Btn_Destroy, this, "ShowDestroyPopup");
            setButtonClickEvent(Btn_Detail, this, "ShowDetailPanel");
            // At max level the bottom buttons are not placed in the grid, so they are moved to a
            // fixed position.
            ResBottomBtns.transform.localPosition = new Vector3(0, -456, 0);
            // A "demolition" value of "0" in the config row means the demolish button is disabled.
            if (tableBuild[PopData.ObjID.ToString()]["demolition"] == "0")
            {
                setButtonDisable(Btn_Destroy);
            }
        }
        return bLv;
    }
    /// <summary>
    /// Fills the scroll grid with the requirement section, the gains section and, for upgrades, the
    /// bottom buttons. It also sets the four requirement flags and ends with SetResGridHead.
    /// </summary>
    private void FillResourceGrid(bool isbuild)
    {
        int objID = PopData.ObjID;
        if (isbuild)//第一次创建
        {
            OptionID = objID;
        }
        else
        {
            // Upgrade rows are keyed by consecutive IDs: for ObjID 1005 the next level's needs
            // come from row 1006.
            OptionID = objID + 1;
        }
        Dictionary<string, Dictionary<string, string>> tableBuild = ConfigMgr.Instance.getTable("city_building");

        // The title and icon come from the current ObjID row, while the needs and gains come from
        // the OptionID row.
        lbl_Title.text = I18N.T(tableBuild[objID.ToString()]["key_name"]);
        BuildPic.gameObject.SetActive(true);
        BuildPic.spriteName = tableBuild[objID.ToString()]["icon"];
        if (!isbuild)
        {//升级

            int maxLv = GetBuildMaxLv(DataMgr.Instance.CSGridInfo.Build.BuildID);

            BuildLevle.text = string.Format("{0}/{1}",
                DataMgr.Instance.CSGridInfo.Build.BuildLv, maxLv);
            // At max level there is no next row to show, so the function returns before the grid
            // is filled and before SetResGridHead runs.
            if (CheckMaxlv(tableBuild))
            {
                return;
            }
        }
        //资源需求一级标题

        GameObject obj = (GameObject.Instantiate(RequireTitle) as GameObject);
        // Section header cloned from the RequireTitle template: "build_info_1" for a new building,
        // "build_info_3" for an upgrade.
        if (isbuild)
        {
            obj.GetComponent<UILabel>().text = I18N.T("build_info_1");
        }
        else
        {
            obj.GetComponent<UILabel>().text = I18N.T("build_info_3");
        }
        obj.SetGridChild(RequireListGrid.transform);
        //资源表
        UserCastleInfo curCastle = DataMgr.Instance.GetCurCastleInfo();
        // Without the current castle the list stops after the header, and the flags keep their
        // earlier values.
        if (curCastle == null)
        {
            return;
        }
        string tmpValue = string.Empty;
        string tmpSrite = string.Empty;
        string tmpTitle = string.Empty;
        string tmpContent = string.Empty;
        //判断需求是否达到
        for (int i = 0; i < ResItemNames.Length; i++)
        {
            tmpValue = tableBuild[OptionID.ToString()][ResItemNames[i]];
            // Empty or "0" columns are requirements that do not apply and produce no row.
            if(tmpValue == string.Empty || tmpValue == "0")
                continue;
            // Index 0 is city level. Example: a "citylevel" of 8 with castle level 6 gives an
            // unmet row with a guide button that passes "8" to Btn_Guid_Close.
            if (i == 0)//城堡等级
            {
                tmpSrite = tableBuild[OptionID.ToString()]["citylevelicon"];
                tmpTitle = I18N.T("build_info_5");
                tmpContent = "[361C00]Lv." + tmpValue + "[-]";
                if (curCastle.Level >= int.Parse(tmpValue))
                {
                    SetResListItemInfo(tmpSrite, tmpTitle, tmpContent, true, true, false);
                    BPreCity = true;
                }
                else
                {
                    Log.ETag("castle", "城堡等级不足,需要:{0},当前等级:{1}", tmpValue, curCastle.Level);
                    SetResListItemInfo(tmpSrite, tmpTitle, tmpContent, true, false,
                        true, "Btn_Guid_Close", tmpValue, "btn_city_20");
                    BPreCity = false;
                }
            }
            else if (i == 1 || i == 2)//建筑 
            {
                // Indexes 1 and 2 hold the row IDs of prerequisite buildings; their icon, name,
                // level and type are read from those rows.
                tmpSrite = tableBuild[tmpValue]["buildicon"];
                tmpTitle = string.Format("{0} {1}:", I18N.T(tableBuild[tmpValue]["key_name"]), I18N.T("research_info_1"));
                tmpContent = "[361C00]Lv." + tableBuild[tmpValue]["level"] + "[-]";
                int buildKeyID = int.Parse(tableBuild[tmpValue]["buildingtype"]);
                int needLev = int.Parse(tableBuild[tmpValue]["level"]);
                CityBuildInfo build = DataMgr.Instance.GetHighestLvBuild((BuildingType)buildKeyID);
                if (build == null)
                {
                    Log.ETag("ui", "获取建筑最高等级信息失败,建筑类型:{0}", (BuildingType)buildKeyID);
                    SetResListItemInfo(tmpSrite, tmpTitle, tmpContent,
                        true, false, true, "Btn_Guid_Building", tmpValue, "btn_city_20");
                    BPreBuild = false;
                }
                else
                {
                    int curLev = build.BuildLv;
                    // A building still being created or upgraded counts at one level lower. For
                    // example, a level 5 building that is upgrading counts as 4 against a required
                    // 5, so the requirement is not met.
                    if (build.State == buildState.creating || build.State == buildState.updating)
                        --curLev;
                    Log.DTag("ui", "{0}当前等级为:{1}", (BuildingType)buildKeyID, curLev);
                    if (curLev >= needLev)
                    {
                        SetResListItemInfo(tmpSrite, tmpTitle, tmpContent,
                            true, true, false);
                        //第二项前置建筑满足时不覆盖第一项的不满足结果
                        if (i == 2 && BPreBuild == false)
                            BPreBuild = false;
                        else
                            BPreBuild = true;
                    }
                    else
                    {
                        SetResListItemInfo(tmpSrite, tmpTitle, tmpContent,
                            true, false, true, "Btn_Guid_Building", tmpValue, "btn_city_20");
                        BPreBuild = false;
                    }
                }
            }
            else if (i == 3)//道具
            {
                // Index 3 is the required item ID; the amount is read from the next column,
                // "itemnum", at index i + 1.
                tmpValue = tableBuild[OptionID.ToString()][ResItemNames[i]];
                if (tmpValue != "0")
                {
                    tmpSrite = ConfigMgr.Instance.getValue(tmpValue, "icon_s", "item_bag", true);
                    tmpTitle = I18N.T(ConfigMgr.Instance.getValue(tmpValue, "key_name", "item_bag", true));
                    long needValue = long.Parse(tableBuild[OptionID.ToString()][ResItemNames[i + 1]]);
                    uint itemCount = ItemMgr.Instance.GetHaveCountByItemID_Bag(uint.Parse(tmpValue));
                    // Example: 2 items owned against 5 needed fills "build_item_4" with 2 and 5,
                    // and adds a shop guide button.
                    if (itemCount < needValue)
                    {
                        //需要物品数量不足
                        tmpContent = string.Format(I18N.T("build_item_4"), UIUsefulTool.NumberFormat(itemCount), needValue);
                        SetResListItemInfo(tmpSrite, tmpTitle, tmpContent, true,
                            false, true, "Btn_Guid_Tools", string.Empty, "btn_city_21");
                        BItemPre = false;
                    }
                    else
                    {
                        tmpContent = "[361C00]" + UIUsefulTool.NumberFormat(itemCount) + "/" + needValue + "[-]";
                        SetResListItemInfo(tmpSrite, tmpTitle, tmpContent, true, true, false);
                        BItemPre = true;
                    }
                }
                // Skips index 4, because the item amount has already been used. When the item
                // column is "0", the continue at the top runs before this line, and index 4 has no
                // branch of its own.
                ++i;
            }
            else if (i > 4)//常规资源
            {
                // Indexes 5 to 9 are resources. Food at i = 5 uses icon key "res_1" and label key
                // "45"; silver at i = 9 uses "res_5" and "49".
                tmpSrite = ConfigMgr.Instance.getValue(string.Format("res_{0}", i - 4), "name", "appkeyicon", true);
                tmpTitle = I18N.T((40 + i).ToString()) + ":";
                long hasNum = curCastle.GetResNum(ResItemNames[i]);
                long needNum = long.Parse(tmpValue);
                // Unmet resources get a button that passes the column name, for example "wood", to
                // Btn_Guid_Res. Met resources leave BResPre unchanged.
                if (hasNum < needNum)
                {
                    //需要物品数量不足
                    tmpContent = string.Format(I18N.T("build_item_4"), hasNum.ToString("N0"), needNum.ToString("N0"));
                    SetResListItemInfo(tmpSrite, tmpTitle, tmpContent, true,
                        false, true, "Btn_Guid_Res", ResItemNames[i], "research_btn_7");
                    BResPre = false;
                }
                else
                {
                    tmpContent = "[361C00]" + hasNum.ToString("N0") + "/" + needNum.ToString("N0") + "[-]";
                    SetResListItemInfo(tmpSrite, tmpTitle, tmpContent, true, true, false);
                }
            }
        }
        //属性一级标题
        obj = (GameObject.Instantiate(RequireTitle) as GameObject);
        if (isbuild)
        {
            obj.GetComponent<UILabel>().text = I18N.T("build_info_2");
        }
        else
        {
            obj.GetComponent<UILabel>().text = I18N.T("build_info_4");
        }
        obj.SetGridChild(RequireListGrid.transform);
        // Power and population gains are shown only when they are not zero, formatted with
        // ToPermil.
        int numTmp = int.Parse(tableBuild[OptionID.ToString()]["poweradd"]);
        if (numTmp != 0)
        {
            tmpSrite = tableBuild[OptionID.ToString()]["power_icon"];
            tmpTitle = string.Format(
                 I18N.T(tableBuild[OptionID.ToString()]["key_power"]), numTmp.ToPermil());
            SetResListItemInfo(tmpSrite, tmpTitle, string.Empty, false, false, false);
        }
        numTmp = int.Parse(tableBuild[OptionID.ToString()]["peopleadd"]);
        if (numTmp != 0)
        {
            tmpSrite = tableBuild[OptionID.ToString()]["people_icon"];
            tmpTitle = string.Format(I18N.T(
                tableBuild[OptionID.ToString()]["key_people"]), numTmp.ToPermil());
            SetResListItemInfo(tmpSrite, tmpTitle, string.Empty, false, false, false);
        }
        //升级功能增加值
        for (int i = 1; i <= 3; i++)
        {
            string funcID = tableBuild[OptionID.ToString()]["function_id"];
            string keyName = tableBuild[OptionID.ToString()]["key_fun_" + i];
            if (keyName != string.Empty)
            {
                float flNum = 0.0f;
                // A missing or unparsable value is left at 0 by TryParse.
                float.TryParse(ConfigMgr.Instance.getValue(funcID, keyName, "city_building_func_c", true), out flNum);
                string type =ConfigMgr.Instance.getValue(funcID, "type", "city_building_func_c", true);
                Debug.Log("type"+type);
                float flType = float.Parse (ConfigMgr.Instance.getValue(funcID, "type", "city_building_func_c", true));
                // For function type 8, every key except "func_48" is divided by 100 before
                // display, so 2500 becomes 25.
                if (flType == 8 && keyName!="func_48")
                {
                    flNum /= 100;
                }
                tmpSrite = tableBuild[OptionID.ToString()]["upgrade_des" + i + "_icon"];
                tmpTitle = string.Format(I18N.T(tableBuild[OptionID.ToString()][
                    "key_upgrade_des" + i]), flNum.ToPermil());
                SetResListItemInfo(tmpSrite, tmpTitle, string.Empty, false, false, false);
            }
        }
        // On upgrades the handlers are registered before the bottom buttons join the grid, so they
        // are set before the final Reposition.
        if (!isbuild)//是否修改建筑 显示 拆除
        {
            //优先注册,再刷新gird
            setButtonClickEvent(Btn_Destroy, this, "ShowDestroyPopup");
            setButtonClickEvent(Btn_Detail, this, "ShowDetailPanel");
            ResBottomBtns.SetGridChild(RequireListGrid.transform);
            if (tableBuild[objID.ToString()]["demolition"] == "0")
            {
                setButtonDisable(Btn_Destroy);
            }
        }
        // Lays out all the cloned rows at once, after every row and the bottom buttons have been
        // added.
        RequireListGrid.GetComponent<UIGrid>().Reposition();
        SetResGridHead();
    }
    /// <summary>
    /// Sizes the template icon to its native size and anchors it 57 px from the left, with the
    /// right edge at width + 57. A 40 px icon therefore spans 57 to 97.
    /// </summary>
    private void MakePixelPerfect()
    {
        ResListItem_Pic.MakePixelPerfect();
        ResListItem_Pic.leftAnchor.absolute = 57;
        ResListItem_Pic.rightAnchor.target = ResListItem_Pic.leftAnchor.target;
        ResListItem_Pic.rightAnchor.absolute = ResListItem_Pic.width + 57;
    }
    /// <summary>
    /// Overload for rows without a guide button; it passes empty method, parameter and label.
    /// </summary>
    private void SetResListItemInfo(string pic, string title, string content, bool rightside, bool YorN, bool btn, int _Type=0)
    {
        SetResListItemInfo(pic, title, content, rightside, YorN, btn, string.Empty, string.Empty, string.Empty,_Type);
    }
    /// <summary>
    /// Writes the row data into the template, clones it into the grid and hooks the clone's button.
    /// The template is shared, so each call must set every field it relies on.
    /// </summary>
    private void SetResListItemInfo(string pic, string title, string content, bool rightside,
        bool YorN, bool btn, string _Method, string _param, string _name,int _Type=0)
    {

        Log.DTag("build", "pic:{0},title:{1},content:{2},rightside:{3},yorn:{4},btn:{5},_method:{6},param:{7},name:{8},type:{9}"
            , pic, title, content, rightside, YorN, btn, _Method, _param, _name,_Type);
        // Type 1 shows the icon in the building sprite slot and hides the normal icon; any other
        // value does the reverse.
        if (_Type == 1)
        {
            this.ResListItem_Pic_Build.spriteName = pic;
            this.ResListItem_Pic.gameObject.SetActive(false);
            this.ResListItem_Pic_Build.gameObject.SetActive(true);
        }
        else
        {
            this.ResListItem_Pic.spriteName = pic;
            this.ResListItem_Pic.gameObject.SetActive(true);
            this.ResListItem_Pic_Build.gameObject.SetActive(false);
        }
        MakePixelPerfect();
        this.ResListItem_Name.text = title;

        this.ResListItem_content.text = content;

        //对号
        this.ResListItem_right.SetActive(rightside);
        this.ResListItem_YorN.SetActive(true);
        this.ResListItem_btn.gameObject.SetActive(btn);
        // The button label changes only when a key is given, so rows without one keep the last
        // label set on the template.
        if (_name != string.Empty)
        {
            ResListItem_lbl.text = I18N.T(_name);
        }
        // The right-side mark uses the YesIcon or NoIcon sprite from the appkeyicon table.
        if (YorN)
        {
            ResListItem_YorN.GetComponent<UISprite>().spriteName = ConfigMgr.Instance.getValue("YesIcon", "name", "appkeyicon", true);
        }
        else
        {
            ResListItem_YorN.GetComponent<UISprite>().spriteName = ConfigMgr.Instance.getValue("NoIcon", "name", "appkeyicon", true);
        }
        GameObject tmpObj = (GameObject.Instantiate(RequireListItem) as GameObject);
        if (btn)
        {
            // The handler is attached to the clone's own button, because click handlers are not
            // taken from the template.
            setButtonClickEvent(tmpObj.transform.FindChild("rightside/btn_Get").GetComponent<UIButton>(), this, _Method, _param);
        }
        tmpObj.SetGridChild(RequireListGrid.transform);
    }
    private void Btn_ResLsitItem()
    {
    }
    /// <summary>
    /// Picks the footer state from the flags. Unmet city or building needs disable both buttons,
    /// and missing resources or items disable only the normal build. When all needs are met, the
    /// time view is shown and Btn_Creat is wired up.
    /// </summary>
    private void SetResGridHead()
    {
        TimeView.SetActive(false);
        if (!BPreCity || !BPreBuild)
        {
            if (PopData.OpenType == TimeQueueType.Building)
            {
                Lbl_Waring.text = I18N.T("city_info_6");
            }
            else if(PopData.OpenType==TimeQueueType.Develop)
            {
                Lbl_Waring.text=I18N.T("city_info_7");
            }
            // Instant build is also disabled, because prerequisites cannot be bought.
            setButtonDisable(Btn_ImmBuild);
            setButtonDisable(Btn_Build);
            Lbl_Waring.gameObject.SetActive(true);
        }
        else if (!BResPre || !BItemPre)
        {
            Lbl_Waring.gameObject.SetActive(true);
            if (PopData.OpenType == TimeQueueType.Develop)
            {
                Lbl_Waring.text = I18N.T("city_info_8");
            }
            else if (PopData.OpenType == TimeQueueType.Building)
            {
                Lbl_Waring.text = I18N.T("city_info_9");
            }
            Lbl_Waring.gameObject.SetActive(true);
            // Btn_ImmBuild stays enabled here, so missing resources can still be covered by the
            // instant-finish path.
            setButtonDisable(Btn_Build);
        }
        else
        {//拿需求建造时间/研究时间
            int constructionTime = 0;
            if (PopData.OpenType == TimeQueueType.Develop)
            {
                getElement<UILabel>(Btn_ImmBuild.transform, "Label").text = I18N.T("btn_research_2");
                getElement<UILabel>(Btn_Build.transform, "Label").text = I18N.T("btn_research_1");
                // Research time comes from the Research table and build time from city_building,
                // both from the OptionID row.
                constructionTime = int.Parse(ConfigMgr.Instance.getValue(OptionID, "time", "Research"));
            }
            else
            {
                getElement<UILabel>(Btn_ImmBuild.transform, "Label").text = 
                    PopData.IsCreat ? I18N.T("btn_build_2") : I18N.T("btn_build_4"); 
                getElement<UILabel>(Btn_Build.transform, "Label").text 
                    = PopData.IsCreat ? I18N.T("btn_build_1") :I18N.T("btn_build_3");
                constructionTime = int.Parse(ConfigMgr.Instance.getValue(OptionID, "time", "city_building"));
            }
            Lbl_Waring.gameObject.SetActive(false);
            TimeView.SetActive(true);
            setButtonClickEvent(Btn_Build, this, "Btn_Creat");

            ResHead_OrigTime.text = UIUsefulTool.FormatTimeStr(constructionTime);
            // The real time shows zero until SetImmediateData fills in the time it receives.
            ResHead_TrueTime.text = UIUsefulTool.FormatTimeStr(0);
        }
    }
    /// <summary>
    /// Starts the build or research when the queue has room; otherwise it shows a dialog whose
    /// answer goes to OnCallback.
    /// </summary>
    private void Btn_Creat()
    {

        if (PopData.OpenType == TimeQueueType.Building)
        {
            // Building is blocked if either the build queue or the demolish queue is full.
            if (DataMgr.Instance.GetCityTimeQueue(DataMgr.CCastleGuid, TimeQueueType.Building).HasOverMaxNum()
                || DataMgr.Instance.GetCityTimeQueue(DataMgr.CCastleGuid, TimeQueueType.Delete_Build).HasOverMaxNum())
            {
                //队列满弹窗
                UIMgr.Instance.PopupDialog(OnCallback, I18N.T("build_info_10"), I18N.T("research_17"), I18N.T("research_16"), I18N.T("build_info_6"));
            }
            else
            {
                NetMgr.Instance.UINetCastleMsg.Building_Create_Levelup_Request(
                    DataMgr.CCastleGuid, OptionID, DataMgr.Instance.CSGridInfo.CityLandID);
                // The building list is closed as well as this popup after the request is sent.
                UIMgr.Instance.Close(EUIPage.UI_BuildingList);
                Btn_CloseUIPanel();
            }

        }
        else if (PopData.OpenType == TimeQueueType.Develop)
        {

            if (DataMgr.Instance.GetCityTimeQueue(DataMgr.CCastleGuid, TimeQueueType.Develop).HasOverMaxNum())
            {
                //队列满弹窗
                UIMgr.Instance.PopupDialog(OnCallback, I18N.T("build_info_11"), I18N.T("research_17"), I18N.T("research_16"), I18N.T("build_info_7"));
            }
            else
            {
                NetMgr.Instance.UINetCastleMsg.Send_Develop_Technology_Request(
                    DataMgr.CCastleGuid, OptionID, DataMgr.Instance.CSGridInfo.CityLandID);
                Btn_CloseUIPanel();
            }


        }
    }
    /// <summary>
    /// 队列满引导
    /// </summary>
    /// <param name="ret"></param>
    private void OnCallback(int ret)
    {
        if (ret == 1)
        {
            BarInfo barInfo = null;
            if (PopData.OpenType == TimeQueueType.Building)
            {
                barInfo= DataMgr.Instance.GetCityTimeQueue(DataMgr.CCastleGuid, TimeQueueType.Building).GetFirstBarInfo();
                // For building pops the demolish queue is tried when the build queue has no entry.
                if (barInfo == null)
                    barInfo = DataMgr.Instance.GetCityTimeQueue(DataMgr.CCastleGuid, TimeQueueType.Delete_Build).GetFirstBarInfo();
            }
            else if (PopData.OpenType == TimeQueueType.Develop)
            {
                barInfo = DataMgr.Instance.GetCityTimeQueue(DataMgr.CCastleGuid, TimeQueueType.Develop).GetFirstBarInfo();
                UIMgr.Instance.Close(EUIPage.UI_Technology);
            }
            if (barInfo != null)
            {
                UIMgr.Instance.Open(EUIPage.UI_SpeedUp, new SpeedUIDataWithBarInfo(barInfo));
            }
            // Closes even when no entry is found.
            Close();
        }
    }
    private void ShowDestroyPopup()
    {
        // The move time uses the current ObjID row's "time", not the next level's.
        int constructionTime = int.Parse(ConfigMgr.Instance.getValue(PopData.ObjID, "time", "city_building"));
        MoveTime.text = UIUsefulTool.FormatTimeStr(constructionTime);
        DestoryPan.SetActive(true);
    }
    private void CloseDesPanel()
    {
        DestoryPan.SetActive(false);
    }
    /// <summary>
    /// Sends the demolish request only when the build queue has room; otherwise it shows the
    /// full-queue dialog.
    /// </summary>
    public void Btn_DestroyBuild()
    {
        if (DataMgr.Instance.GetCityTimeQueue(DataMgr.CCastleGuid, TimeQueueType.Building).HasOverMaxNum())
        {
            //队列满弹窗
            UIMgr.Instance.PopupDialog(OnCallback, I18N.T("world_info_9"), I18N.T("research_17"), I18N.T("research_16"), I18N.T("prompt_info_70"));
        }
        else
        {
            NetMgr.Instance.UINetCastleMsg.Building_Destroy_Request(DataMgr.CCastleGuid, DataMgr.Instance.CSGridInfo.CityLandID);
            Close();
        }
    }
    /// <summary>
    /// Sets up the buy-or-use button for item 14102: use an owned one, or buy and use one directly.
    /// Each call adds another handler to onClick.
    /// </summary>
    public void Btn_ItemDestoryBuild()
    {

        Transform buyTran = Btn_DesBuy.transform.Find("buy");
        UILabel btnName = getElement<UILabel>(Btn_DesBuy.transform, "lbl_Name");

        UILabel buyPrice = getElement<UILabel>(buyTran, "lbl_GoldNum");
        buyPrice.text = ConfigMgr.Instance.getValue(14102, "pricegold", "item_shop");
        // The doubled braces print literal braces, so land ID 37 gives {"tile_id":37}.
        string param = string.Format("{{\"tile_id\":{0}}}",DataMgr.Instance.CSGridInfo.CityLandID);
        uint itemCount = ItemMgr.Instance.GetHaveCountByItemID_Bag(14102);
        // With at least one item the gold price is hidden and the label is centered.
        if ( itemCount> 0)
        {
            DesItemNum.text = itemCount.ToString("N0");
            buyTran.gameObject.SetActive(false);
            btnName.text = I18N.T("build_dismantle_2");
            btnName.transform.localPosition = Vector3.zero;
            Btn_DesBuy.onClick.Add(new EventDelegate(() =>
            {
                //使用道具
                ItemMgr.Instance.UseItem_Request(14102,1,param);
                Close();
            }));
            
        }
        else
        {
            Btn_DesBuy.onClick.Add(new EventDelegate(() =>
            {
                //直接购买
                ItemMgr.Instance.buyitem_use_Request(1, 14102, 1, param);
                Close();
            }));
        }
    }
    /// <summary>
    /// Opens the detail list for the selected grid building, marked as BindType.
    /// </summary>
    private void ShowDetailPanel()
    {
        var command = DataMgr.Instance.CSGridInfo.Build;
        if (command != null)
        {
            DataMgr.Instance.dasType = Des_Type.BindType;
            UIMgr.Instance.Open(EUIPage.UI_DetailList, command);
        }
    }

    #endregion

    #region 立即完成相关

    /// <summary>
    /// 设置立即完成相关数据
    /// </summary>
    /// <param name="e"></param>
    private void SetImmediateData(CoreEvent<ImmediateData> e)
    {
        // Clears onClick before adding a handler, so repeated events leave only one handler.
        Btn_ImmBuild.transform.FindChild("lbl_GoldNum").GetComponent<UILabel>().text = e.Data.NeedGold.ToString("N0");
        Btn_ImmBuild.onClick.Clear();
        // When the needed gold is more than the user's gold, the cost turns red and the button
        // opens the charge pop instead of finishing.
        if (e.Data.NeedGold > DataMgr.Instance.UserData.Gold)
        {
            Btn_ImmBuild.transform.FindChild("lbl_GoldNum").GetComponent<UILabel>().color = Color.red;
            setButtonClickEvent(Btn_ImmBuild, this, "NotEnoughGold");
        }
        else
            setButtonClickEvent(Btn_ImmBuild, this, "BtnEventImmediateFinish");
        // Guarded because the time label may not be bound yet when the event arrives.
        if (ResHead_TrueTime != null)
            ResHead_TrueTime.text = UIUsefulTool.FormatTimeStr(e.Data.NeedTime);
    }

    /// <summary>
    /// 点击立即完成按钮
    /// </summary>
    private void BtnEventImmediateFinish()
    {
        //创建
        if (PopData.OpenType == TimeQueueType.Building)
        {
            NetMgr.Instance.UINetCastleMsg.Send_Immediately_Finish_Request(
                DataMgr.CCastleGuid, TimeQueueType.Building, OptionID, DataMgr.Instance.CSGridInfo.CityLandID);
        }
        else if (PopData.OpenType == TimeQueueType.Develop)//研究
        {
            NetMgr.Instance.UINetCastleMsg.Send_Immediately_Finish_Request(
                DataMgr.CCastleGuid, TimeQueueType.Develop, OptionID, DataMgr.Instance.CSGridInfo.CityLandID);
        }
    }

    private void NotEnoughGold(GameObject go)
    {
        UIMgr.Instance.Open_UI_first_chargepacks_pop();
    }
    #endregion

    #region Event
    /// <summary>
    /// Guide for low city level: closes the popup, starts the city-level guide and dispatches event
    /// 602 with true.
    /// </summary>
    private void Btn_Guid_Close(string _param)
    {
        Btn_CloseUIPanel();
        CitySceneMgr.Instance.Fun_Page_Guid(0,"Fun_CityLv_Guid");
        EventMgr.Instance.DispatchEvent(new CoreEvent<bool>(602, true));
    }
    /// <summary>
    /// Guide to a prerequisite building: closes this popup and its parent, then looks for the
    /// building whose config row ID was given.
    /// </summary>
    private void Btn_Guid_Building(string _id)
    {
        Btn_CloseAllUIPanel();
        CitySceneMgr.Instance.Fun_Page_Guid(int.Parse(_id), "Find_Task_Building");
    }
    /// <summary>
    /// Sends the ID to an open technology page through event 355, or opens the page with that ID.
    /// </summary>
    private void Btn_Guid_Tech(string _id)
    {
        Btn_CloseUIPanel();
        if(UIMgr.Instance.GetPage(EUIPage.UI_Technology) != null)
        {
            EventMgr.Instance.DispatchEvent(
                new CoreEvent<string>(355, _id));
        }
        else
        {
            UIMgr.Instance.Open(EUIPage.UI_Technology, int.Parse(_id));
        }
    }
    /// <summary>
    /// Refreshes the shop data before opening the item page on its shop tab for function items.
    /// </summary>
    private void Btn_Guid_Tools(string _id)
    {
        Btn_CloseUIPanel();
        ItemMgr.Instance.RechangeShopTableData();
        ItemMgr.Instance.DisposeShopData();
        UIMgr.Instance.Open(EUIPage.UI_ItemMain, new Vctor2(OpenItemType.Shop, UIItemMain_ItemType.Func_Item));
    }
    /// <summary>
    /// Opens the resource list with the missing resource's column name, for example "food".
    /// </summary>
    private void Btn_Guid_Res(string _Name)
    {
        Close();
        UIMgr.Instance.Open(EUIPage.UI_ResourseList, _Name);
    }
    /// <summary>
    /// Always shows the stored user gold with digit grouping, whatever value it is passed.
    /// </summary>
    private void ShowGold(int gold)
    {
        goldLabel.text = string.Format("{0:N0}",DataMgr.Instance.UserData.Gold);
    }
    #endregion
}
