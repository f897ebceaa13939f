/*
 * Builds the alliance shop page from a loaded UI asset. It wires the buttons and two tabs, and
 * hands the group-purchase tab, the buy popup and the rule popup to helper objects built on their
 * root nodes. The shop tab's item list is rebuilt from AllianceShopMgr.Instance.ItemGroupByType
 * whenever the shop-update or buy-return events fire: old objects are destroyed, one titled group
 * is cloned per type, then locked next-level previews are appended to the matching groups.
 * fillContent computes the next-level table once, and each rebuild reads it. One countdown bar is
 * restarted on tab switches and shop updates.
 */
using System.Collections.Generic;
using proto.new_message;
using DG.Tweening;
using UnityEngine;

public class UIAllianceShop : UIBase
{
    private readonly string UIAssetName = "Alliance_ShopUI";

    private UILabel _topTitle;       //页面标题

    private GameObject _returnBtn;   //返回按钮
    private GameObject _timeBar;     //时间进度条
    AntiClockWiseTimeBar _mTimeBar;  //反向进度条
    private const uint MaxTime = 7200 ;    //进度条最大时间 2小时
    private UIToggle _tabL;          //左侧标签按钮
    private UIToggle _tabR;          //右侧标签按钮
    private Transform _shopContent;  //联盟商店内容
    AllianceShopGroupPurchase _allianceShopGroupPurchase; //联盟商店团购界面脚本
    AllianceShopPop _mAllianceShopPop; //购买弹窗
    AllianceShopRule _allianceShopRule; //描述界面

    private GameObject _groupGrid;      //联盟商店物品分组Grid
    private GameObject _itemGroup;      //装在item的grid
    private GameObject _item;           //联盟商店物品预制
    private GameObject _btnRule;        //左下按钮(规则介绍)
    private GameObject _btnLog;         //右下按钮(商店日志)
    /// <summary>
    /// Maps each shop type to its cloned group object. CreatNextLvItem looks groups up here.
    /// DestroyItem empties it so that the next CreatItemGroup can Add the same keys without a
    /// duplicate-key exception.
    /// </summary>
    private readonly Dictionary<int, GameObject> _itemGroupobjByType = new Dictionary<int, GameObject>();    //联盟商店所有的物品type--itemGroup
    /// <summary>
    /// Next-level shop ids grouped by type, filled only by CreatSecItem from the union_shop table.
    /// It supplies the extra preview entries and also adds to each group's entry count in
    /// CreatItemGroup.
    /// </summary>
    private readonly Dictionary<int, List<int>> _nextLvItemGroup = new Dictionary<int, List<int>>();        //联盟商店下级type物品
    /// <summary>
    /// Locked next-level entries, tracked here because _itemGroupobjByType does not hold them;
    /// DestroyItem uses this list to remove them.
    /// </summary>
    private readonly List<GameObject> _nextItemGameobjectGroup = new List<GameObject>();  //联盟商店下级物品obj集合
    private UILabel _tobTabL;          //左侧标签文本
    private UILabel _tobTabLEn;          //左侧标签文本(英)
    private UILabel _tobTabR;          //右侧标签文本
    private UILabel _tobTabREn;          //右侧标签文本(英)
    private UILabel _bottomL;        //左下按钮文本
    private UILabel _bottomR;        //右下按钮文本
    private UILabel _topInfo;        //头部描述

    private UILabel _allianceGlod;   //联盟贡金

    AsUIWidget _mAsUiWidget;  //页签
    AsUIEleme _mAsUiEleme;  //页签元素

    #region 打开UI
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        // Loads the page prefab from the ui.ab bundle and passes it to the base onLoadRes
        // callback.
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }
    #endregion

    #region 注册监听
    /// <summary>
    /// Each subscription here has a matching removal in removeEventListener, and the two lists must
    /// be changed together.
    /// </summary>
    protected override void addEventListener()
    {
        EventSysteam.TouchItem += TouchItemFunc;
        EventSysteam.UptateAShopUI += UptateAShopUIFunc;
        EventSysteam.ABuyReturn += ABuyReturnFunc;
        EventMgr.Instance.AddEventListener<int>(ECoreEventType.ALLIANCE_CITY_ENQUIRY_RESPONSE,Update_Allince_City_Info);
    }
    //更新城建信息
    void Update_Allince_City_Info(CoreEvent<int> e)
    {
        // N0 formats with group separators and no decimals; for example, 1234567 shows as
        // 1,234,567 under an en-US culture.
        _allianceGlod.text = DataMgr.Instance.UserData.Alliance_Conri.ToString("N0");
    }

    private void ABuyReturnFunc()
    {
        // The order matters: CreatItemGroup can only add keys after DestroyItem has cleared them,
        // and CreatNextLvItem attaches to groups that CreatItemGroup has just recreated.
        DestroyItem();
        CreatItemGroup();
        CreatNextLvItem();
    }

    private void UptateAShopUIFunc()
    {
        // Same rebuild as ABuyReturnFunc, plus the countdown bar is restarted with the manager's
        // latest remaining time.
        Start_TimeBar();
        DestroyItem();
        CreatItemGroup();
        CreatNextLvItem();
    }
    #endregion

    #region 释放资源
    public override void Dispose()
    {
        base.Dispose();

        // Each helper is disposed and then nulled, so the handlers that check for null skip it
        // afterwards.
        if (_allianceShopGroupPurchase != null)
        {
            _allianceShopGroupPurchase.Dispose();
            _allianceShopGroupPurchase = null;
        }
        if (_mAllianceShopPop != null)
        {
            _mAllianceShopPop.Dispose();
            _mAllianceShopPop = null;
        }
        if (_allianceShopRule != null)
        {
            _allianceShopRule.Dispose();
            _allianceShopRule = null;
        }
    }
    #endregion

    #region 初始化UI元素
    protected override void fillContent()
    {
        //Top顶部描述
        _topInfo = getElement<UILabel>("Top_Info/Lbl_info");
        _topInfo.text = I18N.T("union_shop_comment");

        #region Top容器
        _topTitle = getElement<UILabel>("Top/TopBg/Label");
        _topTitle.text = I18N.T("union_building_5");

        _timeBar = getChild("Top/Bar").gameObject;
        // The countdown component is added at runtime; Start_TimeBar later feeds it times from
        // AllianceShopMgr.
        _mTimeBar = _timeBar.AddComponent<AntiClockWiseTimeBar>();
        _mTimeBar.OnEvtOver += OnEvtOver;

        _tabL = getElement<UIToggle>("Tab_button/Btn_1");
        _tabR = getElement<UIToggle>("Tab_button/Btn_2");

        _returnBtn = getChild("Top/Btn_Return").gameObject;
        #endregion

        #region 俩个page页

        _shopContent = getChild("ShopContent");
        Transform groupPanel = getChild("Group_purchase");
        // A missing node only logs an error and leaves the helper null; Tab_RBtnFunc then keeps
        // the page on the shop tab.
        if (groupPanel != null)
        {
            _allianceShopGroupPurchase = new AllianceShopGroupPurchase(groupPanel);
        }
        else
        {
            Log.ETag("assets", "找不到团购界面的根节点");
        }
        _groupGrid = getChild("ShopContent/Darg_panel/ScrollView/GroupGrid").gameObject;
        _itemGroup = getChild("ItemGroup").gameObject;
        _item = getChild("Item").gameObject;

        _btnRule = getChild("ruleInfo_Btn").gameObject;
        _btnLog = getChild("shopLog_Btn").gameObject;
        // CreatItemGroup refills this component's Elemegroup list and calls Updata_ElemePos on it
        // after every rebuild.
        _mAsUiWidget = getChild("AsUIWidget").gameObject.AddComponent<AsUIWidget>();
        Transform rule = getChild("Buy_POP");
        if (rule)
        {
            _mAllianceShopPop = new AllianceShopPop(rule);
        }
        else
        {
            Log.ETag("assets", "找不到联盟商店购买弹窗界面的根节点");
        }

        Transform rulePOP = getChild("Rule_descriptionPOP");
        if (rulePOP)
        {
            _allianceShopRule = new AllianceShopRule(rulePOP);
        }
        else
        {
            Log.ETag("assets", "找不到联盟商店描述界面的根节点");
        }
        #endregion

        #region 设置事件
        UIEventListener.Get(_returnBtn).onClick = ReturnBtnFunc;
        UIEventListener.Get(_tabL.gameObject).onClick = Tab_LBtnFunc;
        UIEventListener.Get(_tabR.gameObject).onClick = Tab_RBtnFunc;
        UIEventListener.Get(_btnRule).onClick = ruleInfo_BtnFunc;
        UIEventListener.Get(_btnLog).onClick = shopLog_BtnFunc;
        #endregion

        #region 语言包
        _tobTabL = getChild("Tab_button/Btn_1/Lbl_Shop").GetComponent<UILabel>();
        _tobTabR = getChild("Tab_button/Btn_2/Lbl_purchase").GetComponent<UILabel>();
        _tobTabLEn = getChild("Tab_button/Btn_1/Sprite/Lbl_Shop").GetComponent<UILabel>();
        _tobTabREn = getChild("Tab_button/Btn_2/Sprite2/Lbl_purchase").GetComponent<UILabel>();

        _tobTabL.text = I18N.T("union_shop_tab1");
        _tobTabLEn.text = I18N.T("union_shop_tab1");
        _tobTabR.text = I18N.T("union_shop_tab2");
        _tobTabREn.text = I18N.T("union_shop_tab2");

        _bottomL = getChild("ruleInfo_Btn/Lbl_rule").GetComponent<UILabel>();
        _bottomR = getChild("shopLog_Btn/Lbl_Journal").GetComponent<UILabel>();

        _bottomL.text = I18N.T("union_116");
        _bottomR.text = I18N.T("union_shop_1");
        #endregion

        _allianceGlod = getElement<UILabel>("contribution_num/Lbl_num");
        _allianceGlod.text = DataMgr.Instance.UserData.Alliance_Conri.ToString("N0");

        // Only the next-level table is prepared here. The item groups are first created when
        // UptateAShopUI or ABuyReturn fires, because fillContent never calls CreatItemGroup.
        CreatSecItem();
    }
    #endregion

    #region 移除监听
    protected override void removeEventListener()
    {
        EventSysteam.TouchItem -= TouchItemFunc;
        EventSysteam.UptateAShopUI -= UptateAShopUIFunc;
        EventSysteam.ABuyReturn -= ABuyReturnFunc;
        EventMgr.Instance.RemoveEventListener<int>(ECoreEventType.ALLIANCE_CITY_ENQUIRY_RESPONSE, Update_Allince_City_Info);
    }
    #endregion

    #region Update
    void Update()
    {
        // Forwards the per-frame Update to the group-purchase helper when it exists.
        if (_allianceShopGroupPurchase != null)
        {
            _allianceShopGroupPurchase.Update();
        }
    }
    #endregion

    #region 点击商店Item显示弹窗
    void TouchItemFunc(uint id, int count)
    {
        if (_mAllianceShopPop != null)
        {
            // Raised through EventSysteam.TouchItem rather than by a click handler set on this
            // page; the id and count come from the event.
            _mAllianceShopPop.Show(id, count);
        }
    }
    #endregion

    #region 点击返回按钮
    public override void ClickReturnBack()
    {
        // Routes ClickReturnBack through the same path as the on-screen return button: close this
        // page and show the alliance main page.
        this.ReturnBtnFunc(null);
    }

    void ruleInfo_BtnFunc(GameObject ob)
    {
        if (_allianceShopRule != null)
        {
            _allianceShopRule.Show();
        }
    }

    void shopLog_BtnFunc(GameObject ob)
    {
        // _curType becomes the log page's data. UIAllianceShopLog casts it to int and uses it to
        // select its shop (0) or group-purchase (1) tab.
        UIMgr.Instance.Open(EUIPage.UI_Alliance_Shop_Log, _curType);
    }

    void ReturnBtnFunc(GameObject ob)
    {
        Close();
        UIMgr.Instance.Show(EUIPage.UI_AllianceMain);
    }
    #endregion

    #region tab切换函数
    /// <summary>
    /// Current tab: 0 for the shop list, 1 for group purchase. It gates OnEvtOver and is passed to
    /// the log page.
    /// </summary>
    int _curType = 0;
    void Tab_LBtnFunc(GameObject ob)
    {
        _curType = 0;
        _topInfo.text = I18N.T("union_shop_comment");
        if (_shopContent)
        {
            _shopContent.gameObject.SetActive(true);
        }
        if (_allianceShopGroupPurchase != null)
        {
            _allianceShopGroupPurchase.Hide();
        }
        // Restarts the shared countdown so the bar shows the manager's latest remaining time after
        // the switch.
        Start_TimeBar();
    }

    void OnEvtOver()
    {
        if (_curType == 1)
        {
            // Only the group-purchase tab reacts when the bar ends. Invoke finds Delay by its
            // method name, so renaming Delay silently stops this refresh.
            Invoke("Delay", 1f);
        }
    }

    void Delay()
    {
        Log.DTag("timer", "时间到，刷新列表");
        if (_allianceShopGroupPurchase != null)
        {
            _allianceShopGroupPurchase.Show();
        }
    }

    void Tab_RBtnFunc(GameObject ob)
    {
        // Without the helper the switch is refused. _tabL.value is set back to true, _curType
        // stays 0, and a notice is shown unless VersionMgr.IsVerifyVersion is set.
        if (_allianceShopGroupPurchase == null)
        {
            if (!VersionMgr.IsVerifyVersion)
            {
                UIMgr.Instance.AddMainUINotify(I18N.T("city_interior_error"));
            }
            _curType = 0;
            _tabL.value = true;
            _topInfo.text = I18N.T("union_shop_comment");
        }
        else
        {
            _curType = 1;
            _topInfo.text = I18N.T("union_shop_comment_2");
            if (_shopContent)
            {
                _shopContent.gameObject.SetActive(false);
            }
            _allianceShopGroupPurchase.Show();
        }
        Start_TimeBar();
    }
    #endregion

    #region 物品摆放
    /// <summary>
    /// Both the regular groups and the next-level entries are destroyed and their containers
    /// cleared. Because next-level entries are parented inside group grids, destroying only the
    /// groups would leave this list holding destroyed objects.
    /// </summary>
    void DestroyItem()
    {
        //pre-item
        foreach (var kv in _itemGroupobjByType)
        {
            Object.Destroy(kv.Value);
        }
        _itemGroupobjByType.Clear();
        //下级物品
        for (int i = 0; i < _nextItemGameobjectGroup.Count; i++)
        {
            Object.Destroy(_nextItemGameobjectGroup[i]);
        }
        _nextItemGameobjectGroup.Clear();
    }
    void CreatItemGroup()
    {
        // Cleared first so that groups from an earlier build are not laid out again.
        _mAsUiWidget.Elemegroup.Clear();
        foreach (var kv in AllianceShopMgr.Instance.ItemGroupByType)
        {
            GameObject itemGroup = Instantiate(_itemGroup) as GameObject;
            if (itemGroup == null)
            {
                Log.ETag("assets", "预制克隆失败");
                continue;
            }
            itemGroup.transform.parent = _groupGrid.transform;
            // Position and scale are reset after parenting so the clone starts at the parent's
            // origin at unit scale.
            itemGroup.transform.localPosition = Vector3.zero;
            itemGroup.transform.localScale = Vector3.one;
            _itemGroupobjByType.Add(kv.Key, itemGroup);
            //生成标题和Item
            UIGrid itemGrid = itemGroup.transform.Find("ItemGrid").GetComponent<UIGrid>();
            UILabel lblTitle = itemGroup.transform.Find("Top_type/Lbl_title").GetComponent<UILabel>();
            ShowTitle(lblTitle, kv.Key);
            CreatItem(kv.Value, itemGrid);

            _mAsUiEleme = itemGroup.AddComponent<AsUIEleme>();
            // The count includes next-level previews of the same type. The third Inst argument is
            // that count divided by four, rounded up: for example, 5 regular plus 2 next-level
            // entries gives ceil(7 × 0.25) = 2.
            int tIE = kv.Value.Count;
            if (_nextLvItemGroup.ContainsKey(kv.Key))
            {
                tIE += _nextLvItemGroup[kv.Key].Count;
            }
            _mAsUiEleme.Inst(158, 44, Mathf.CeilToInt(tIE*0.25f));
            _mAsUiEleme.SetElemeBGWidth();
            _mAsUiWidget.Elemegroup.Add(_mAsUiEleme);
        }
        // FristTab_Y is reset to 0 before Updata_ElemePos on every rebuild.
        _mAsUiWidget.FristTab_Y = 0;
        _mAsUiWidget.Updata_ElemePos();
    }
    void ShowTitle(UILabel lblTitle, int type)
    {
        string typeStr = string.Empty;
        // Types 1 to 5 map to localized titles; any other type logs an error and leaves the title
        // empty.
        if (type == 1)
        {
            typeStr = I18N.T("union_shop_type1");
        }
        else if (type == 2)
        {
            typeStr = I18N.T("union_shop_type2");
        }
        else if (type == 3)
        {
            typeStr = I18N.T("union_shop_type3");
        }
        else if (type == 4)
        {
            typeStr = I18N.T("union_shop_type4");
        }
        else if (type == 5)
        {
            typeStr = I18N.T("union_shop_type5");
        }
        else
        {
            Debug.LogError("添加新类型：" + type);
        }
        lblTitle.text = typeStr;
    }
    void CreatItem(List<shop_item> itemGroup, UIGrid itemGrid)
    {
        // Clones one entry per shop_item into the group's grid. Name, icon, quality frame and
        // count come from the item_bag config table keyed by the item id string; price comes from
        // union_shop.
        for (int i = 0; i < itemGroup.Count; i++)
        {
            GameObject item = Instantiate(_item) as GameObject;
            if (item == null)
            {
                Log.ETag("assets", "预制克隆失败");
                continue;
            }
            item.transform.parent = itemGrid.transform;
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            //设置属性
            item.name = itemGroup[i].item_id.ToString();
            AlliItem formationPanel = item.AddComponent<AlliItem>();
            formationPanel.m_Icon = item.transform.Find("Icon").GetComponent<UISprite>();
            formationPanel.m_Icon_Box = item.transform.Find("Icon/Box").GetComponent<UISprite>();
            formationPanel.m_name = item.transform.Find("name").GetComponent<UILabel>();
            formationPanel.m_NumLable = item.transform.Find("num/lable").GetComponent<UILabel>();
            formationPanel.Disable = item.transform.Find("Disable").GetComponent<UISprite>();
            formationPanel.price = item.transform.Find("price/num").GetComponent<UILabel>();
            formationPanel.Disable.gameObject.SetActive(false);
            string key_name = ConfigMgr.Instance.getTable("item_bag")[itemGroup[i].item_id.ToString()]["key_name"];
            // The localized name is used as a format string, with the item's rare value from
            // item_bag as its argument.
            formationPanel.m_name.text = string.Format(I18N.T(key_name), ConfigMgr.Instance.getValue(itemGroup[i].item_id, "rare", "item_bag"));
            formationPanel.m_NumLable.text = itemGroup[i].item_count.ToString();
            formationPanel.m_Icon.spriteName = ConfigMgr.Instance.getTable("item_bag")[itemGroup[i].item_id.ToString()]["icon"];
            formationPanel.m_Icon_Box.spriteName = Utils.GetQ(ConfigMgr.Instance.getTable("item_bag")[itemGroup[i].item_id.ToString()]["rare"]);
            formationPanel.price.text = ConfigMgr.Instance.getValue(itemGroup[i].item_id, "price", "union_shop");
            Utils.CreateItemCount(formationPanel.m_Icon_Box, ConfigMgr.Instance.getTable("item_bag")[itemGroup[i].item_id.ToString()], false);
            // A zero count leaves the entry visible but inert: tapping only shows a notice, and
            // icon and frame are tinted black. Entries with a nonzero count get no click handler
            // here.
            if (itemGroup[i].item_count == 0)
            {
                UIEventListener.Get(formationPanel.gameObject).onClick = (a) =>
                {
                    UIMgr.Instance.AddMainUINotify(I18N.T("union_shop_4"));
                    return;
                };
                formationPanel.m_Icon.color = Color.black;
                formationPanel.m_Icon_Box.color = Color.black;
            }
            formationPanel.Item_ID = itemGroup[i].item_id;
            formationPanel.self_count = itemGroup[i].item_count;
        }
        // repositionNow asks the UIGrid to lay out the new children on its next update.
        itemGrid.repositionNow = true;
    }
    /// <summary>
    /// 创建下一联盟等级的物品
    /// </summary>
    void CreatSecItem()
    {
        // Cleared first so that repeated calls do not duplicate ids.
        _nextLvItemGroup.Clear();
        // Only union_shop rows whose level equals this value plus one are collected; for example,
        // a value of 3 selects rows with level 4.
        int level = DataMgr.Instance.AlliaCasDataMgr.m_My_League_Castle.Build_Dic[5] ;
        int id;
        foreach (var kv in ConfigMgr.Instance.getTable("union_shop"))
        {
            if (int.Parse(kv.Value["level"]) == (level + 1))
            {
                int type = int.Parse(kv.Value["type"]);
                    // The row key, parsed as an int, is later used both as the item_bag key and
                    // for the union_shop price lookup.
                    id = int.Parse(kv.Key);
                if (!_nextLvItemGroup.ContainsKey(type))
                {
                    _nextLvItemGroup[type] = new List<int>();
                }
                _nextLvItemGroup[type].Add(id);
            }
        }
    }

    void CreatNextLvItem()
    {
        // Appends one locked preview per next-level id into the grid of the same type's group, so
        // CreatItemGroup must run first. A type without a current group logs an error and is
        // skipped.
        UIGrid itemGrid = null;
        foreach (var kv in _nextLvItemGroup)
        {
            if (_itemGroupobjByType.ContainsKey(kv.Key))
            {
                itemGrid = _itemGroupobjByType[kv.Key].transform.Find("ItemGrid").GetComponent<UIGrid>();
                for (int j = 0; j < kv.Value.Count; j++)
                {
                    GameObject item = Instantiate(_item) as GameObject;
                    if (item == null)
                    {
                        Log.ETag("assets", "预制克隆失败");
                        continue;
                    }
                    item.transform.parent = itemGrid.transform;
                    item.transform.localPosition = Vector3.zero;
                    item.transform.localScale = Vector3.one;
                    // Every preview only shows a notice when tapped. Its Disable overlay is shown
                    // and its count node hidden.
                    UIEventListener.Get(item).onClick =
                        (a) =>
                        {
                            UIMgr.Instance.AddMainUINotify(I18N.T("union_shop_3"));
                            return;
                        };
                    UISprite m_Icon = item.transform.Find("Icon").GetComponent<UISprite>();
                    UILabel m_name = item.transform.Find("name").GetComponent<UILabel>();
                    GameObject m_NumLable = item.transform.Find("num").gameObject;
                    UILabel price = item.transform.Find("price/num").GetComponent<UILabel>();
                    price.text = ConfigMgr.Instance.getValue(kv.Value[j], "price", "union_shop");
                    UISprite Disable = item.transform.Find("Disable").GetComponent<UISprite>();
                    Disable.gameObject.SetActive(true);
                    m_NumLable.gameObject.SetActive(false);
                    string key_name = ConfigMgr.Instance.getTable("item_bag")[kv.Value[j].ToString()]["key_name"];
                    m_name.text = string.Format(I18N.T(key_name), ConfigMgr.Instance.getValue(kv.Value[j], "rare", "item_bag"));
                    m_Icon.spriteName = ConfigMgr.Instance.getTable("item_bag")[kv.Value[j].ToString()]["icon"];
                    UISprite m_Icon_Box = item.transform.Find("Icon/Box").GetComponent<UISprite>();
                    m_Icon_Box.spriteName = Utils.GetQ(ConfigMgr.Instance.getTable("item_bag")[kv.Value[j].ToString()]["rare"]);
                    Utils.CreateItemCount(m_Icon_Box, ConfigMgr.Instance.getTable("item_bag")[kv.Value[j].ToString()], false);
                    // Tracked so that DestroyItem can remove it on the next rebuild.
                    _nextItemGameobjectGroup.Add(item);
                }
            }
            else
            {
                Debug.LogError("NO FIND "+kv.Key);
            }
        }
        // itemGrid holds the grid from the last matching type and stays null when no type matched.
        if (itemGrid != null)
        {
            itemGrid.repositionNow = true;
        }
    }
    #endregion
    #region 开启PAGE 2 时间条
    void Start_TimeBar()
    {
        Log.DTag("timer", "开启进度条，剩余时间:{0},总时间:{1}", AllianceShopMgr.Instance.LeftTime, AllianceShopMgr.Instance.GroupPurchaseMaxTime);
        // Passes the remaining time and the total from AllianceShopMgr to the bar; both tabs share
        // this one bar.
        _mTimeBar.CreatTimeInfo(AllianceShopMgr.Instance.LeftTime, AllianceShopMgr.Instance.GroupPurchaseMaxTime);
    }
    #endregion
}
