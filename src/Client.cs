/*
 * Four UIBase screens for purchase rewards, hero face selection and the charge gift list. Each
 * one's Open passes onLoadRes to AssetsMgr.GetAsset for its own prefab in "ui.ab", and each builds
 * its widgets in fillContent. UIBuyGiftReward takes a pay id, reads the pay and package tables,
 * fills a grid with the gold and the items, reports the payment to analytics and closes itself
 * after a delay. UIChangeHeroModel lists the avatar faces allowed by the user's VIP level as
 * toggles and shows the selected face's 3D model. It opens UIChangeHeroModelPop, which uses or
 * buys item 12102 for that face and shares the static Animator ani with it. UIChargeGiftList shows
 * privilege progress and rebuilds the gift rows, and it opens UIBuyGiftReward when a charge
 * completes.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System;
using System.Linq;
using proto.new_message;
//续费
public class UIBuyGiftReward : UIBase
{

    /// <summary>
    /// Delay in seconds before Invoke calls Close_UI, so the reward view closes itself.
    /// </summary>
    const float RewardViewTime = 2f;
    GameObject m_RewardPanel;
    GameObject m_GridItem;
    GameObject m_Reward_item;
    UISprite m_Icon;
    UILabel m_lbl_Count;
    /// <summary>
    /// Key into the pay table, taken from m_Data in fillContent.
    /// </summary>
    uint payId;
    readonly string UIAssetName = "TaskReWardUI";
    public UIBuyGiftReward()
    {

    }
    public override void ClickReturnBack()
    {
    }
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }
    protected override void addEventListener()
    {

    }
    protected override void fillContent()
    {
        // An unboxing cast, so m_Data must hold a boxed uint; a boxed int would throw
        // InvalidCastException. ChargedComplete passes uint.Parse(index), which satisfies this.
        payId = (uint)m_Data;

        m_RewardPanel = getChild("RewardPanel").gameObject;

        m_GridItem = getChild("GridItem").gameObject;
        m_Reward_item = getChild("RewardItem").gameObject;
        // m_Icon and m_lbl_Count belong to the template m_Reward_item. SetReWard fills the
        // template and then clones it, so each clone keeps whatever the template showed at the
        // moment it was instantiated.
        m_Icon = this.getElement<UISprite>(m_Reward_item.transform, "Icon");
        m_lbl_Count = this.getElement<UILabel>(m_Reward_item.transform, "lbl_Des");

        SetReWard(payId);
    }
    protected override void handleLanguage()
    {

    }
    protected override void removeEventListener()
    {

    }
    protected override void afterFillContent()
    {

    }

    /// <summary>
    /// Resolves the pay row to a package row, then builds one grid entry for the gold and one per
    /// item in item_list. It parents the grid under RewardPanel and schedules the close.
    /// </summary>
    void SetReWard(uint id)
    {
        UIGrid grid = (UnityEngine.Object.Instantiate(m_GridItem) as GameObject).GetComponent<UIGrid>();
        string table = SoltaLor.GetPayTable();
        string type = ConfigMgr.Instance.getValue(id, "type", table);
        string packetID = ConfigMgr.Instance.getValue(id, "packetID", table);
        string payTable = string.Empty;
        // Only "0" picks the permanent table; any other value, empty included, falls to
        // gold_package.
        if (type == "0")
        {
            //永久特惠
            payTable = "gold_package_permanent";
        }
        else
        {
            payTable = "gold_package";
        }
        string item = ConfigMgr.Instance.getValue(packetID, "item_list", payTable, true);
        // The price is stored in hundredths: 600 gives 6, and that string is parsed again as the
        // analytics amount.
        string str_price = (int.Parse(ConfigMgr.Instance.getValue(packetID, "price", payTable, true)) / 100.0f).ToString();
        // The stored list is rewritten to JSON, then its first and last characters are cut off.
        // For example "[{""Item"":5&""Count"":3}]" becomes [{"Item":5,"Count":3}]. A value shorter
        // than two characters makes Substring throw.
        item = item.Replace("&", ",").Replace("\"\"", "\"");
        item = item.Substring(1, item.Length - 2);
        JsonData jd = LitJson.JsonMapper.ToObject(item);
        JsonData item_json = null;
        int gold = int.Parse(ConfigMgr.Instance.getValue(packetID, "gold", payTable, true));
        // The payment is reported with the fixed 支付宝 source and the package's gold amount.
        UmengGameAnalysis.Pay(double.Parse(str_price), UmengGameAnalysis.PaySource.支付宝, gold);
        // The gold entry uses item_bag row 6's icon_show sprite, and InitRes hides its rarity
        // frame.
        InitRes(m_Icon, m_lbl_Count, 6, gold);
        // Cloned after filling, so this first child shows the gold; the template itself is never
        // parented into the grid.
        GameObject rewardItem = UnityEngine.Object.Instantiate(m_Reward_item) as GameObject;
        UIUsefulTool.SetGridChild(rewardItem, grid.transform, true);
        // For each item the shared template is refilled first and cloned second; reversing the
        // order would shift every entry by one.
        for (int i = 0, max = jd.Count; i < max; i++)
        {
            item_json = jd[i];
            // Each element needs "Item" and "Count" keys holding integers, or int.Parse throws.
            InitItem(m_Icon, m_lbl_Count, int.Parse(item_json["Item"].ToString()), int.Parse(item_json["Count"].ToString()));
            rewardItem = UnityEngine.Object.Instantiate(m_Reward_item) as GameObject;
            UIUsefulTool.SetGridChild(rewardItem, grid.transform, true);

        }

        // Reposition runs before the grid is moved under RewardPanel, so the children are laid out
        // in the grid's own space.
        grid.Reposition();
        UIUsefulTool.SetGridChild(grid.gameObject, m_RewardPanel.transform, true);
        grid.gameObject.AddComponent<ReWardShowItem>().Init(true);
        Invoke("Close_UI", RewardViewTime);
    }
    void InitRes(UISprite icon, UILabel lbl, int id, int count)
    {
        // bg0 is looked up under the icon and may be absent, hence the check below.
        UISprite bg0 = this.getElement<UISprite>(icon.transform, "bg0");
        icon.spriteName = ConfigMgr.Instance.getValue(id, "icon_show", "item_bag");
        lbl.text = "+" + count;
        if (bg0)
        {
            bg0.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Turns bg0 back on because InitRes hid it on the same template. It also sets the rarity frame
    /// from the item's "rare" value and adds the count widget from the item's item_bag row.
    /// </summary>
    void InitItem(UISprite icon, UILabel lbl, int id, int count)
    {
        UISprite bg0 = this.getElement<UISprite>(icon.transform, "bg0");
        bg0.gameObject.SetActive(true);
        icon.spriteName = ConfigMgr.Instance.getValue(id, "icon", "item_bag");
        lbl.text = "+" + count;

        bg0.spriteName = Utils.GetQ( ConfigMgr.Instance.getValue(id, "rare", "item_bag"));

        // The table indexer throws if id has no item_bag row.
        Utils.CreateItemCount(bg0.transform, ConfigMgr.Instance.getTable("item_bag")[id.ToString()], false, 0);
    }

    void Close_UI()
    {
        Close();
    }
}



public class UIChangeHeroModel : UIBase
{
    readonly string UIAssetName = "Change_imageUI";

    string Path = @"Hero/";
    string modleStr = string.Empty;

    Transform modelParent;
    UILabel lblTitle;
    UILabel lblName;

    Transform _grid;
    Transform _item;
    UIScrollView _scroll;

    UILabel lblBtnName;
    UILabel lblPrice;

    int curKey;
    UILabel _gold;
    int _curIndex;
    /// <summary>
    /// Out-of-range values are ignored, so at either end ClickLeft and ClickRight keep the index
    /// and re-select the same toggle, although the scroll view still moves.
    /// </summary>
    private int curIndex
    {
        get { return _curIndex; }
        set
        {
            if (value < 0 || value >= toggles.Count)
                return;
            _curIndex = value;
        }
    }

    GameObject modle;

    private Transform btnLeft;
    private Transform btnRight;
    private Transform btnChange;
    private UILabel btnChangeName;

    List<UIToggle> toggles;


    /// <summary>
    /// Static so UIChangeHeroModelPop can drive the current model's animator. It is cleared
    /// whenever the model is destroyed, on return, Dispose and OnDestroy.
    /// </summary>
    internal static Animator ani;

    public override void ClickReturnBack()
    {
        // Back does nothing unless IsMax() is true.
        if (!IsMax()) {
            return;
        }
        Btn_ReturnFunc(null);
    }
    protected override void addEventListener()
    {
        EventSysteam.ChangeFace += EventSysteam_ChangeFace;
        EventMgr.Instance.AddEventListener<int>(4, OnRefresh_MainMenu);
    }



    /// <summary>
    /// Called when a face change is raised. It records the face on the current hero and rebuilds
    /// the model for it.
    /// </summary>
    void EventSysteam_ChangeFace(int faceID)
    {
        HeroMgr.Instance.CurrentHeroInfo.heroFace = faceID;
        curKey = faceID;
        Creat3Dmodle();
    }

    protected override void fillContent()
    {
        modelParent = getChild("modelCollider");
        lblTitle = this.getElement<UILabel>("Top/Bg/lbl_Title");
        lblName = this.getElement<UILabel>("Heroname/NameLabel");
        _gold = this.getElement<UILabel>("Top/Btn_Charge/Label");
        _gold.text = DataMgr.Instance.UserData.Gold.ToPermil();

        btnLeft = getChild("Image_info/Btn_left");
        btnRight = getChild("Image_info/Btn_right");

        btnChange = getChild("Bottom_button/Btn");
        btnChangeName = this.getElement<UILabel>("Bottom_button/Btn/Label");

        _grid = getChild("DragPanel/Panel/grid");
        _scroll = getElement<UIScrollView>("DragPanel/Panel");
        _item = getChild("Item_Head");

        UIEventListener.Get(getChild("Top/Btn_Return").gameObject).onClick = Btn_ReturnFunc;

        // curKey starts as the hero's current face, which CreateItems places first.
        curKey = HeroMgr.Instance.CurrentHeroInfo.heroFace;
        lblName.text = HeroMgr.Instance.CurrentHeroName;
        lblTitle.text = I18N.T("hero_chooice_4");

        btnChangeName.text = I18N.T("hero_chooice_5");

        List<int> keys = ConfigMgr.Instance.get_All_key("hero_avatar");

        // One wheel step moves by one item's share of the content: 8 avatar keys give 0.125. The
        // count covers every key, including faces hidden by the VIP filter.
        _scroll.scrollWheelFactor = 1.0f / keys.Count;

        toggles = new List<UIToggle>();
        // The toggles list must exist before CreateItems adds to it.
        Creat3Dmodle();

        CreateItems();
        // Set after CreateItems, because the setter rejects any index when toggles is empty; index
        // 0 is the current face.
        curIndex = 0;

        UIEventListener.Get(btnLeft.gameObject).onClick = ClickLeft;
        UIEventListener.Get(btnRight.gameObject).onClick = ClickRight;
        UIEventListener.Get(btnChange.gameObject).onClick = ClickBuy;

        Transform publicFX_HeroShow = getChild("FX_HeroShow");
        publicFX_HeroShow.gameObject.transform.SetMaterialRenderQueue(3100);

        _scroll.DisableSpring();
        if (_scroll)
        {
            // Scrolls by half the key count, so 8 keys scroll by 4.
            _scroll.Scroll(keys.Count / 2.0f);
        }

    }

    /// <summary>
    /// Puts the model into action 1 and opens the pop with curKey boxed as int; the pop reads it
    /// back with an (int) cast.
    /// </summary>
    void ClickBuy(GameObject go)
    {
        if (ani != null)
            ani.SetInteger("ActionCMD", 1);
        UIMgr.Instance.Open(EUIPage.UI_Change_Hero_Model_Pop, curKey);
    }

    void ClickLeft(GameObject go)
    {
        curIndex -= 1;
        _scroll.Scroll(-1.0f);//UIDraggablePanel
        ClickItem(toggles[curIndex].gameObject);
    }
    void ClickRight(GameObject go)
    {
        curIndex += 1;
        _scroll.Scroll(1.0f);//UIDraggablePanel
        ClickItem(toggles[curIndex].gameObject);
    }


    /// <summary>
    /// Clears the shared animator, closes, shows the camera again and reopens hero details. It then
    /// requests equipment and properties for the current hero.
    /// </summary>
    void Btn_ReturnFunc(GameObject ob)
    {
        ani = null;
        Close();
        Utils.SetCameraVisible(true);

        UIMgr.Instance.Open(EUIPage.UI_HeroParticularInfo, null);
        HeroMgr.Instance.Send_c2s_get_hero_equip_request(HeroMgr.Instance.CurrentHeroID);
        HeroMgr.Instance.c2s_hero_property_request(HeroMgr.Instance.CurrentHeroID);

    }


    protected override void handleLanguage()
    {

    }
    protected override void removeEventListener()
    {
        EventSysteam.ChangeFace -= EventSysteam_ChangeFace;
        EventMgr.Instance.RemoveEventListener<int>(4, OnRefresh_MainMenu);
    }

    /// <summary>
    /// Listens for event 4 and refreshes the gold label only when the event's data is 0.
    /// </summary>
    void OnRefresh_MainMenu(CoreEvent<int> e)
    {
        if (e.Data == 0)
        {
            _gold.text = DataMgr.Instance.UserData.Gold.ToPermil();
        }
    }


    protected override void afterFillContent()
    {

    }
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }
    /// <summary>
    /// Destroys any previous model and clears ani, then loads Hero/&lt;model&gt; from the
    /// hero_avatar row for curKey. If that row is missing, the last modleStr is reused.
    /// </summary>
    void Creat3Dmodle()
    {
        if (modle)
        {
            DestroyImmediate(modle);
            modle = null;
            ani = null;
        }
        Dictionary<string, string> value = ConfigMgr.Instance.getLine(curKey, "hero_avatar");
        if (value != null)
        {
            modleStr = value["model"];
        }
        // The asset is loaded from Resources under Path, not from the asset bundle.
        modle = UnityEngine.GameObject.Instantiate(UnityEngine.Resources.Load(Path + modleStr)) as GameObject;
        if (!modle)
        {
            return;
        }
        modle.transform.parent = modelParent;
        modle.transform.localPosition = Vector3.zero;
        modle.transform.localScale = Vector3.one;
        modle.transform.localRotation = new Quaternion();
        ani = modle.GetComponent<UnityEngine.Animator>();
        ani.SetInteger("ActionCMD", 0);



    }




    /// <summary>
    /// Builds one toggle per face. The current face comes first and starts active, followed by the
    /// others in table order, skipping any whose VIP value exceeds the user's VIP level.
    /// </summary>
    void CreateItems()
    {
        GameObject item_temp = UnityEngine.Object.Instantiate(_item.gameObject) as GameObject;


        // Toggle objects are named by their avatar key; ClickItem finds the index from that name
        // and parses the key back from it.
        item_temp.name = curKey.ToString();

        UIToggle tog = item_temp.GetComponent<UIToggle>();
        UIEventListener.Get(item_temp).onClick = ClickItem;
        UISprite icon = item_temp.GetComponent<UISprite>();

        Dictionary<string, Dictionary<string, string>> keys = ConfigMgr.Instance.getTable("hero_avatar");
        // Throws if curKey has no row in hero_avatar.
        icon.spriteName = keys[curKey.ToString()]["icon"];
        // All toggles share group 1, so selecting one clears the others.
        tog.group = 1;
        tog.startsActive = true;
        toggles.Add(tog);
        UIUsefulTool.SetGridChild(item_temp, _grid, true);

        int vip;
        foreach (var key in keys.Keys)
        {
            if (key == curKey.ToString())
            {
                continue;
            }
            vip = int.Parse(keys[key]["VIP"]);
            if (DataMgr.Instance.UserData.VIPLv < vip)
                continue;
            item_temp = UnityEngine.Object.Instantiate(_item.gameObject) as GameObject;
            if (!item_temp)
            {
                continue;
            }
            item_temp.name = key;
            tog = item_temp.GetComponent<UIToggle>();
            icon = item_temp.GetComponent<UISprite>();
            icon.spriteName = keys[key]["icon"];
            UIEventListener.Get(item_temp).onClick = ClickItem;
            tog.group = 1;
            tog.startsActive = false;
            toggles.Add(tog);
            UIUsefulTool.SetGridChild(item_temp, _grid, true);
        }

    }
    /// <summary>
    /// Locates the clicked toggle by name. If none matches, FindIndex returns -1 and the setter
    /// keeps the previous index, while curKey still takes the clicked name.
    /// </summary>
    void ClickItem(GameObject go)
    {
        curIndex = toggles.FindIndex(item => item.name == go.name);
        curKey = int.Parse(go.name);
        toggles[curIndex].value = true;
        Creat3Dmodle();
    }

    public override void Dispose()
    {
        ani = null;
        base.Dispose();
    }

    void OnDestroy()
    {
        ani = null;
    }
}

public class UIChangeHeroModelPop : UIBase
{
    /// <summary>
    /// Item id used for the price, name, icon, owned count and both requests.
    /// </summary>
    const uint id = 12102;
    //绑定的UI对象
    UILabel lblTitle;
    UILabel lblOwn;
    UILabel lblName;
    UILabel lblDesc;
    UILabel btnUseName;
    UILabel btnBuyName;
    UILabel btnBuyPrice;
    UISprite sprIcon;
    int curHero;
    Transform btnUse;
    Transform btnBuy;

    readonly string UIAssetName = "Change_imagePOP";


    public UIChangeHeroModelPop()
    {


    }

    protected override void addEventListener()
    {
    }
    public override void ClickReturnBack()
    {
        if (!IsMax())
        {
            return;
        }
        Btn_ReturnFunc(null);
    }

    protected override void fillContent()
    {
        UIEventListener.Get(getChild("Bg_mask").gameObject).onClick = Btn_ReturnFunc;
        lblTitle = this.getElement<UILabel>("bg_POP/Lbl_title");
        lblOwn = this.getElement<UILabel>("Mid_info/Icon_picture/Lbl_num");
        lblName = this.getElement<UILabel>("Mid_info/Lbl_name");
        lblDesc = this.getElement<UILabel>("Mid_info/Lbl_info");

        btnUseName = this.getElement<UILabel>("Btn_use/Lbl_use");
        btnBuyName = this.getElement<UILabel>("Btn_buy/Label");
        btnBuyPrice = this.getElement<UILabel>("Btn_buy/GameObject/Lbl_num");
        // The price shown comes from the item_shop row for id.
        btnBuyPrice.text = ConfigMgr.Instance.getTable("item_shop")[id.ToString()]["pricegold"];

        sprIcon = this.getElement<UISprite>("Mid_info/Icon_picture");
        btnUse = getChild("Btn_use");
        btnBuy = getChild("Btn_buy");

        lblName.text = I18N.T(FGetTableValue.Get_item_bag_Str(id, "key_name"));
        lblDesc.text = I18N.T(FGetTableValue.Get_item_bag_Str(id, "key_description"));
        sprIcon.spriteName = FGetTableValue.Get_item_bag_Str(id, "icon");
        uint ownNum = ItemMgr.Instance.GetHaveCountByItemID_Bag(id);
        lblOwn.text = string.Format("{0}{1}", I18N.T("army_details_9"), ownNum);
        btnUseName.text = I18N.T("item_info_8");
        btnBuyName.text = I18N.T("hero_name_5");

        lblTitle.text = I18N.T("hero_chooice_4");



        // The face key passed from UIChangeHeroModel.ClickBuy, unboxed as int.
        curHero = (int)m_Data;

        // With ownNum above 0 only Use is shown; with 0 only Buy, so exactly one button is
        // visible.
        btnUse.gameObject.SetActive(ownNum != 0);

        btnBuy.gameObject.SetActive(ownNum < 1);
        UIEventListener.Get(btnUse.gameObject).onClick = ClickUse;
        UIEventListener.Get(btnBuy.gameObject).onClick = ClickBuy;

    }

    void ClickUse(GameObject go)
    {

        c2s_useitem_request request = new c2s_useitem_request();
        request.item_id = id;
        request.usenum = 1;
        // Builds a JSON parameter string: hero 3 and face 7 give {"hero_id":3,"face_id":7}.
        request.param = "{" + string.Format("\"hero_id\":{0},\"face_id\":{1}", HeroMgr.Instance.CurrentHeroID, curHero) + "}";
        byte[] msg = Serialize.GetProtocolBuffer<c2s_useitem_request>(request);
        // Sends message 3202 with UseItem_Response as the reply handler.
        NetMgr.Instance.SendMessageToGameSvr(3202, msg, new NetCall(UseItem_Response));

    }
    void ClickBuy(GameObject go)
    {
        c2s_buyitem_use_request request = new c2s_buyitem_use_request();
        request.order_number = 1;
        request.costs_type = 1;
        request.item_id = id;
        request.usenum = 1;
        request.param = "{" + string.Format("\"hero_id\":{0},\"face_id\":{1}", HeroMgr.Instance.CurrentHeroID, curHero) + "}";
        byte[] msg = Serialize.GetProtocolBuffer<c2s_buyitem_use_request>(request);
        // Sends message 3212 with BuyAndUseItem_Response as the reply handler.
        NetMgr.Instance.SendMessageToGameSvr(3212, msg, new NetCall(BuyAndUseItem_Response));


    }

    void UseItem_Response(byte[] msg)
    {
        s2c_useitem_response response = Serialize.Gamelogic_Deserialize<s2c_useitem_response>(msg);
        if (response.error_code == 0)
        {
            // This answer comes here in place of ItemMgr's, so the item used leaves the bag here.
            ItemMgr.Instance.ChangeBagCount(id, -1);
            Close();
        }
        else
        {
            // Any nonzero error code is shown in a dialog and the pop stays open.
            UIMgr.Instance.PopupDialog(null, response.error_code);
        }
    }

    void BuyAndUseItem_Response(byte[] msg)
    {
        s2c_buyitem_use_response response = Serialize.Gamelogic_Deserialize<s2c_buyitem_use_response>(msg);
        if (response.error_code == 0)
        {
            // On success the purchase and the use are both reported to analytics at the item's
            // shop price.
            int numGold = int.Parse(ConfigMgr.Instance.getValue(response.item_id, "pricegold", "item_shop"));
            UmengGameAnalysis.Buy(response.item_id + "", 1, numGold);
            UmengGameAnalysis.Use(response.item_id + "", 1, numGold);
            Close();
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, response.error_code);
        }
    }


    /// <summary>
    /// Sets the model screen's animator back to action 0, which ClickBuy had set to 1, and rebinds
    /// it before closing. The success paths close without this reset.
    /// </summary>
    void Btn_ReturnFunc(GameObject ob)
    {
        UIChangeHeroModel.ani.SetInteger("ActionCMD", 0);
        UIChangeHeroModel.ani.Rebind();
        Close();
    }


    protected override void handleLanguage()
    {

    }
    protected override void removeEventListener()
    {

    }


    protected override void afterFillContent()
    {

    }
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);

    }
}

public class UIChargeGiftList : UIBase
{
    readonly string UIAssetName = "Buy_giftUI";
    string[] sizes = new string[] { "768,926" };


    Transform _itemMid;
    Transform _grid;
    Transform _itemBottom;

    /// <summary>
    /// Highest privilege level; at or above it the progress tip and slider switch to their maxed
    /// state.
    /// </summary>
    uint _maxLevel;

    UISprite _bg;

    UISprite _topbg;
    UILabel _title;
    UISlider _slider;
    Transform _secondPop;

    Transform root;

    public UIChargeGiftList() { }

    void OnDestroy() { }

    protected override void addEventListener()
    {
        // Each subscription here is removed in removeEventListener.
        EventSysteam.OnUpdatePrivilege += UpdatePrivilege;

        TickMgr.Instance.OnRefreshGiftList += UpdateGiftList;

        EventSysteam.OnChargedComplete += ChargedComplete;
    }

    protected override void fillContent()
    {

        // Read once per fill and used by UpdatePrivilege.
        _maxLevel = ChargeGiftListMsg.GetMaxPrivilegeLevel();


        root = getChild("DragPanel").parent;


        _grid = getChild("DragPanel/Panel/Grid");
        _itemMid = getChild(_grid, "Mid");
        _itemBottom = getChild(_grid, "bottom");

        _title = this.getElement<UILabel>("Top_title/Bg/lbl_Title");
        _title.text = I18N.T("shop_1");


        _bg = this.getElement<UISprite>("Upper_Bg");
        _topbg = this.getElement<UISprite>("Top_title/Bg/TopBg");
        _slider = this.getElement<UISlider>("Upper_Bg/ProgressBar");


        _secondPop = this.getElement<Transform>("POP");


        // Run once here and again whenever the privilege update event fires.
        UpdatePrivilege();
        UIEventListener.Get(getChild("Top_title/Btn_Return").gameObject).onClick = CloseWindow;


        Transform btn = getChild("Upper_Bg");
        setButtonClickEvent(btn, ClickPrivileg);

        UpdateGiftList();

    }

    /// <summary>
    /// The slider shows exp over the total needed, so 300 of 1200 gives 0.25. At the maximum level
    /// the tip changes and the slider is set to 0. The null check covers the event firing before
    /// fillContent.
    /// </summary>
    void UpdatePrivilege()
    {
        if (_slider == null)
            return;
        _slider.value = DataMgr.Instance.UserData.PrivilegeExp * 1.0f / ChargeGiftListMsg.GetTotalNeedPrivilegeExp();

        Log.D(string.Format("玩家特权等级{0},从Lv.{1}升级到Lv.{2}总共需要充值{3}金币,已经充值{4}金币,还需要充值{5}金币", DataMgr.Instance.UserData.Privilege, DataMgr.Instance.UserData.Privilege, DataMgr.Instance.UserData.Privilege + 1, ChargeGiftListMsg.GetTotalNeedPrivilegeExp(), DataMgr.Instance.UserData.PrivilegeExp, ChargeGiftListMsg.GetTotalNeedPrivilegeExp() - DataMgr.Instance.UserData.PrivilegeExp));

        UILabel curLevel = this.getElement<UILabel>("Upper_Bg/Label_name");
        curLevel.text = string.Format("{0}Lv.{1}", I18N.T("shop_2"), DataMgr.Instance.UserData.Privilege);

        UILabel tips = this.getElement<UILabel>("Upper_Bg/Label_Strength");
        if (DataMgr.Instance.UserData.Privilege < _maxLevel)
        {
            tips.text = string.Format(I18N.T("shop_3"), (ChargeGiftListMsg.GetTotalNeedPrivilegeExp() - DataMgr.Instance.UserData.PrivilegeExp).ToPermil(), DataMgr.Instance.UserData.Privilege + 1);
        }
        else
        {
            tips.text = I18N.T("player_levelup_tips_4");
            _slider.value = 0;
        }
    }


    /// <summary>
    /// Looks up the pay row whose IAP column matches the completed product id and opens the reward
    /// screen with its key as a uint. If no row matches, key "0" is used, and uint.Parse throws on
    /// a non-numeric key.
    /// </summary>
    void ChargedComplete(string id)
    {
        string index = "0";
        Dictionary<string, Dictionary<string, string>> dic = ConfigMgr.Instance.getTable(SoltaLor.GetPayTable());
        List<string> keys = dic.Keys.ToList();

        for (int i = 0, max = keys.Count; i < max; i++)
        {
            string key = keys[i];
            Dictionary<string, string> item = dic[key];
            if (item[SoltaLor.GetIAP()] == id)
            {
                index = key;
                break;
            }
        }
        UIMgr.Instance.Open(EUIPage.UI_Buy_Gift_Reward, uint.Parse(index));
    }
    /// <summary>
    /// Back first hides the secondary POP if it is showing; otherwise it closes the window.
    /// </summary>
    public override void ClickReturnBack()
    {

        if (_secondPop && _secondPop.active)
        {
            _secondPop.gameObject.SetActive(false);
        }
        else
        {
            CloseWindow(null);
        }

    }



    /// <summary>
    /// Guards against a refresh arriving before fillContent, clears the grid and starts
    /// LoadPackages. Its callback adds the activity rows and then the permanent gold rows.
    /// </summary>
    void UpdateGiftList()
    {


        if (_grid == null)
        {
            Log.W("UpdateGiftList _grid 为空 ");
            return;
        }

        Log.W("UpdateGiftList ActivityItems 个数:" + TickMgr.Instance.ActivityItems.Count);

        // Keeps child 0, hidden, and destroys the rest.
        DestroyAllChild(_grid);
        // The permanent gold rows are built with or without activity items.
        {
            StartCoroutine(ChargeGiftListMsg.LoadPackages(() =>
            {
                UITable table = _grid.GetComponent<UITable>();
                table.Reposition();
                GameObject temp;
                UIPanel panel;
                // Activity rows are given the list panel's depth plus one.
                int depth = _grid.parent.GetComponent<UIPanel>().depth;

                for (int i = 0, max = TickMgr.Instance.ActivityItems.Count; i < max; i++)
                {
                    ChargeActivityItem item = TickMgr.Instance.ActivityItems[i];
                    // Items whose Bg prefab was not loaded are skipped.
                    if (!ChargeGiftListMsg._packages.ContainsKey(item.Bg))
                        continue;
                    temp = GameObject.Instantiate(ChargeGiftListMsg._packages[item.Bg]) as GameObject;
                    UIUsefulTool.SetGridChild(temp, _grid, true);
                    panel = temp.GetComponent<UIPanel>();
                    if (panel)
                    {
                        // The row's own UIPanel is removed so it draws inside the list's panel.
                        GameObject.Destroy(panel);
                    }

                    item.Init(temp, depth + 1);
                }

                //创建铜锭铜砖.
                Dictionary<string, Dictionary<string, string>> dic = ConfigMgr.Instance.getTable("gold_package_permanent");
                List<string> keys = dic.Keys.ToList();
                string key;
                ChargeForItem temp2 = new ChargeForItem();
                for (int i = 0, max = keys.Count; i < max; i++)
                {
                    temp = GameObject.Instantiate(_itemBottom.gameObject) as GameObject;
                    UIUsefulTool.SetGridChild(temp, _grid, true);
                    key = keys[i];
                    temp2.Id = uint.Parse(key);
                    // Rows get depth 12 plus their index. After each Init, temp2 is swapped for a
                    // clone, so the next row gets a fresh object and the initialised one stays
                    // with its row.
                    temp2.Init(temp, 12 + i);
                    temp2 = temp2.Clone();
                }

                table.Reposition();
                table.transform.parent.GetComponent<UIScrollView>().ResetPosition();

                // After 0.01 seconds, every grid child's x position is set to 0 while y and z are
                // kept.
                TimerMgr.Instance.AddTimer(() =>
                {
                    int count = _grid.childCount;
                    Vector3 pos;
                    Transform child;
                    for (int i = 0; i < count; i++)
                    {
                        child = _grid.GetChild(i);
                        pos = child.localPosition;

                        child.localPosition = new Vector3(0, pos.y, pos.z);
                    }
                    return false;
                }, 0.01f);

            }));
        }
    }

    /// <summary>
    /// Counts down to index 1 only, so the first child survives and is deactivated.
    /// </summary>
    void DestroyAllChild(Transform p)
    {

        for (int i = p.childCount - 1; i > 0; i--)
        {
            GameObject.DestroyImmediate(p.GetChild(i).gameObject);
        }


        p.GetChild(0).gameObject.SetActive(false);


    }

    /// <summary>
    /// Re-enables the extend camera that afterFillContent disabled, then closes.
    /// </summary>
    void CloseWindow(GameObject go)
    {
        UIMgr.Instance.uiExtendCamera.enabled = true;
        Close();

    }

    protected override void handleLanguage()
    {

    }

    protected override void removeEventListener()
    {
        EventSysteam.OnUpdatePrivilege -= UpdatePrivilege;

        TickMgr.Instance.OnRefreshGiftList -= UpdateGiftList;

        EventSysteam.OnChargedComplete -= ChargedComplete;
    }

    protected override void afterFillContent()
    {
        // The extend camera stays off while this list is open.
        UIMgr.Instance.uiExtendCamera.enabled = false;
    }
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }


    void ClickPrivileg(GameObject go)
    {
        UIMgr.Instance.Open(EUIPage.UI_Privilege_Details, null);
    }

}
