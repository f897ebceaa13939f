/*
 * Runs the march preparation screen: the player picks a hero and how many of each troop type to
 * send to the target in march_pre_info, sees the resulting load or energy cost and march time, and
 * sends the march. fillContent looks up the widgets, sets up the hero slot (or an item slot when
 * joining a mass march) and asks for the castle's army. When MARCH_GIFT_READ arrives,
 * InitmarchPrepare clones one slider row per usable troop type and may auto-select troops. Each
 * row's slider, input and lbl_Before label drive OnSliderChange, SelArmyNumChange and
 * NullValueValidate, which keep SelArmyNum and SelAllWeight as running sums capped at AllArmyCount
 * and keep curAlist listing the troop ids that have a positive count. Hero changes and row changes
 * feed Change_Weight_HeroEnergy and Count_March_Speed, which recompute the shown figures and
 * March_Time. On send, counts are read back from the row labels, checked, and routed by march type
 * to the mass or kingdom-map requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using proto.new_message;
using DG.Tweening;
using UnityEngine;
using Object = UnityEngine.Object;


public class UImarchPrepare : UIBase
{
    /// <summary>
    /// Name of the prefab that Open requests from the ui.ab bundle.
    /// </summary>
    private readonly string UIAssetName = "marchPrepareUI";
    private march_pre_info mData_info;
    /// <summary>
    /// Travel time last computed by Count_March_Speed or UserMassItem; RealSendMarch passes it with
    /// Send_march_Request.
    /// </summary>
    private int March_Time;
    private UIGrid HeroGrid;
    private UIGrid ArmyGrid;
    private UILabel lbl_AllArmy;
    private UILabel lbl_SelArmy;
    private UILabel lbl_AWeight;
    private GameObject spr_Weight_Icon;
    private GameObject spr_Energy_Icon;
    private GameObject HeroItem;
    private UILabel HItem_ID;
    private UISprite HItem_Pic;
    private GameObject HItem_Pic_Bg;
    private UILabel HItem_Name;
    private UILabel HItem_Lv;
    private Transform heroInfoParant;
    private UIButton selectHero;
    private UILabel noSelectHero;
    private UILabel noCanSelectHero;
    private Transform heroInfo;
    /// <summary>
    /// True while a hero counts as chosen; RealSendMarch sends m_Hero_id only when this is set. For
    /// transport, aid and zone marches Init_Hero sets it but leaves m_Hero_id at 0.
    /// </summary>
    private bool isHero_Choiced = false;
    private uint m_Hero_id;
    /// <summary>
    /// Holds the hero id that HeroItemToggle removes, so that the next toggle can restore it.
    /// </summary>
    private uint m_Default_Hero_id;
    private GameObject m_Hero_block;
    private Transform heroItem_Pos;
    private UILabel lbl_TroWaring;
    private GameObject TroopPanel;
    private GameObject TroopItem;
    private UILabel TItem_ID;
    private UISprite TItem_Pic;
    private UISprite m_Item_Rank;
    private UILabel TItem_Name;
    private UILabel TItem_SelNum;
    private Transform m_PropItem;
    private UISprite m_Prop_icon;
    private UILabel m_Prop_name;
    private UILabel m_Prop_count;
    private UIButton m_Prop_btn;
    private UILabel m_lbl_Time;
    private UILabel m_lbl_Gain;
    private float moveStr = -281f;
    private float moveEnd = -764f;
    /// <summary>
    /// Cap on the total number of troops that can be selected across all rows, set in
    /// InitmarchPrepare.
    /// </summary>
    private int AllArmyCount;
    /// <summary>
    /// Running sum of all rows' counts, kept in step with each row's lbl_Before label.
    /// </summary>
    private int SelArmyNum;
    /// <summary>
    /// Running sum of count times the troop type's weight over all rows; it feeds the load shown
    /// for ordinary marches.
    /// </summary>
    private int SelAllWeight;
    /// <summary>
    /// Whether the auto button's last action filled the rows; the next press then clears them,
    /// unless a guide is running.
    /// </summary>
    private bool isAutoSel = false;
    private float marchSpeed;
    /// <summary>
    /// Taken from the data of MARCH_GIFT_READ; the page is built only when this and GetHeroDone are
    /// both true.
    /// </summary>
    private bool GetTroopDone;
    private bool GetHeroDone;
    /// <summary>
    /// True after Init_Hero and false after CancelSelect; SelectHero passes m_Hero_id to the hero
    /// picker as its default only while this is set.
    /// </summary>
    private bool cancelHero;
    /// <summary>
    /// Troop rows keyed by troop id, so a rebuild reuses an existing row instead of cloning the
    /// template again.
    /// </summary>
    private Dictionary<string, GameObject> armsItem;
    /// <summary>
    /// Troop ids whose rows hold a positive count; March_Time_Compute receives this list to work
    /// out the march time.
    /// </summary>
    private List<uint> curAlist = new List<uint>();
    /// <summary>
    /// PlayerPrefs key recording whether the march button's effect has already been shown on this
    /// device.
    /// </summary>
    private string payersPrefs_str = "marchprepareGuid";
    /// <summary>
    /// Every cloned troop row; it only grows when a new row is cloned.
    /// </summary>
    private List<GameObject> ItemGroup = new List<GameObject>();
    /// <summary>
    /// Set by the first MARCH_GIFT_READ; later events of that type are then ignored.
    /// </summary>
    private bool isAcitive;

    public override void ClickReturnBack()
    {
        // The back action closes the screen only when IsMax returns true.
        if (!this.IsMax())
        {
            return;
        }
        this.Btn_ClosePanel(null);
    }

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        // The screen's prefab is requested here, with onLoadRes as the callback.
        AssetsMgr.Instance.GetAsset(new GameObjectLoadedCallback(this.onLoadRes), "ui.ab", new string[] { this.UIAssetName });
    }

    protected override void addEventListener()
    {
        // MARCH_GIFT_READ drives the troop rows through GetTroopInfoDone; USER_BATTLEMASS_ITEM
        // runs UserMassItem, which reads the chosen item from BattleMassDataMgr.
        EventMgr.Instance.AddEventListener<bool>(ECoreEventType.MARCH_GIFT_READ, GetTroopInfoDone);
        EventSysteam.HeroChangeCommon_HeroSelect += HeroChangeCommon_HeroSelectFunc;
        EventSysteam.CancelSelectHeroMsg += CancelSelect;
        EventMgr.Instance.AddEventListener<bool>(ECoreEventType.USER_BATTLEMASS_ITEM, UserMassItem);
        EventSysteam.OnHeroListChanged += OnHeroListChanged;
    }

    protected override void fillContent()
    {
        // m_Data must be a march_pre_info: InitFields reads its m_type straight away, and every
        // later step depends on it.
        this.mData_info = m_Data as march_pre_info;
        InitFields();
        armsItem = new Dictionary<string, GameObject>();
        // The troop rows wait for MARCH_GIFT_READ (see GetTroopInfoDone); nothing is requested for
        // heroes here, so GetHeroDone is set true at once.
        NetMgr.Instance.UINetCastleMsg.Send_ArmyInfo_Request(DataMgr.CCastleGuid, TimeQueueType.Troop);
        GetHeroDone = true;
    }

    protected override void handleLanguage()
    {
    }

    protected override void removeEventListener()
    {
        // Removes the same five handlers addEventListener added, so the closed screen stops
        // reacting to hero and army events.
        EventMgr.Instance.RemoveEventListener<bool>(ECoreEventType.MARCH_GIFT_READ, GetTroopInfoDone);
        EventMgr.Instance.RemoveEventListener<bool>(ECoreEventType.USER_BATTLEMASS_ITEM, UserMassItem);
        EventSysteam.HeroChangeCommon_HeroSelect -= HeroChangeCommon_HeroSelectFunc;
        EventSysteam.CancelSelectHeroMsg -= CancelSelect;
        EventSysteam.OnHeroListChanged -= OnHeroListChanged;
    }

    protected override void afterFillContent()
    {
        Guid_March_Btn();
        // On screens with Screen_Scale above 1, auto-select runs twice. Traced from isAutoSel
        // false: the first call fills the rows (or, with an empty grid, only sets isAutoSel true),
        // and the second call, unless a guide is running, zeroes every row and sets isAutoSel back
        // to false. With no troops in the city both calls return at once.
        if (Constants.Screen_Scale > 1f)
        {
            Btn_AutoSelect();
            Btn_AutoSelect();
        }
    }

    public override void Dispose()
    {
        HeroGrid = null;
        ArmyGrid = null;
        lbl_AllArmy = null;
        lbl_SelArmy = null;
        lbl_AWeight = null;
        spr_Weight_Icon = null;
        HeroItem = null;
        HItem_ID = null;
        HItem_Pic = null;
        HItem_Name = null;
        HItem_Lv = null;
        TroopPanel = null;
        TroopItem = null;
        TItem_ID = null;
        TItem_Pic = null;
        m_Item_Rank = null;
        TItem_Name = null;
        TItem_SelNum = null;
        base.Dispose();
        // curAlist is emptied after base.Dispose, so no troop ids remain in the march-time list.
        curAlist.Clear();
    }


    private void InitFields()
    {
        HeroGrid = getElement<UIGrid>("Mid/HeroPanel/InfoPanel/Grid");
        ArmyGrid = getElement<UIGrid>("Mid/SoldierPanel/InfoPanel/Bg/ScrollView/Grid");
        lbl_AllArmy = getElement<UILabel>("Top/Number/lbl_AllNum");
        lbl_SelArmy = getElement<UILabel>("Top/Number/lbl_SelNum");
        lbl_AWeight = getElement<UILabel>("Top/Weight/lbl_WeiNum");
        spr_Weight_Icon = getChild("Top/Weight/Widget/Weight_icon").gameObject;
        spr_Energy_Icon = getChild("Top/Weight/Widget/energy").gameObject;


        // HeroItem and TroopItem are templates: the HItem_* and TItem_* fields point inside them,
        // and InitmarchPrepare clones TroopItem once per troop type.
        HeroItem = getChild("Mid/HeroItem").gameObject;
        heroItem_Pos = getChild("Mid/hereItemPos");
        HItem_ID = getElement<UILabel>(HeroItem.transform, "info/lbl_ID");
        HItem_Pic = getElement<UISprite>(HeroItem.transform, "info/HeadPic");
        HItem_Pic_Bg = HeroItem.transform.FindChild("info/Head_Bg").gameObject;
        HItem_Name = getElement<UILabel>(HeroItem.transform, "info/name/lbl_Name");
        HItem_Lv = getElement<UILabel>(HeroItem.transform, "info/name/lbl_HeroLv");
        // The level caption is a localized word followed by a full-width colon.
        getElement<UILabel>(HeroItem.transform, "info/name/HeroLv").text = string.Format("{0}：", I18N.T("btn_city_management_res_20"));
        m_Hero_block = getChild(HeroItem.transform, "info/Bg").gameObject;
        heroInfo = getElement<Transform>(HeroItem.transform, "info");
        selectHero = getElement<UIButton>(HeroItem.transform, "info/Btn_Return");
        noCanSelectHero = getElement<UILabel>(HeroItem.transform, "Lbl_NoCanSelect");
        noSelectHero = getElement<UILabel>(HeroItem.transform, "info/Lbl_NoSelect");
        heroInfoParant = getElement<Transform>(HeroItem.transform, "info/name");
        noCanSelectHero.text = I18N.T("march_info_13");
        noSelectHero.text = I18N.T("march_info_14");
        lbl_TroWaring = getElement<UILabel>("Mid/SoldierPanel/InfoPanel/Bg/lbl_waring");


        TroopPanel = getChild("Mid/SoldierPanel").gameObject;
        TroopItem = getChild("Mid/TroopItem").gameObject;
        TItem_ID = getElement<UILabel>(TroopItem.transform, "lbl_ID");
        m_Item_Rank = getElement<UISprite>(TroopItem.transform, "HeadPic/Rank/grade");
        TItem_Pic = getElement<UISprite>(TroopItem.transform, "HeadPic");
        TItem_Name = getElement<UILabel>(TroopItem.transform, "lbl_Name");
        TItem_SelNum = getElement<UILabel>(TroopItem.transform, "NumSlider/lbl_SelNum");

        m_lbl_Time = getElement<UILabel>("Mid/Btn_March/Time/lbl_Time");
        m_lbl_Gain = getElement<UILabel>("Mid/Btn_March/Gain/lbl_Gain");

        // Handlers are bound by method name, so renaming SelectHero, Btn_ClosePanel,
        // Btn_AutoSelect or SendmarchRequest breaks these bindings.
        setButtonClickEvent(selectHero, this, "SelectHero");
        setButtonClickEvent(getElement<UIButton>("Top/Btn_Return"), this, "Btn_ClosePanel");
        setButtonClickEvent(getElement<UIButton>("Mid/Btn_Auto"), this, "Btn_AutoSelect");
        setButtonClickEvent(getElement<UIButton>("Mid/Btn_March"), this, "SendmarchRequest");

        ShowKey();

        // Only joining an existing mass march gets the item slot; starting a mass and every other
        // march type get the hero slot.
        if (mData_info.m_type == march_Type.mass_prepare)
        {
            Init_mass_model();
        }
        else if (mData_info.m_type == march_Type.march_massing_go)
        {
            Init_JoinMass_Model();
        }
        else
        {
            Init_Hero_Model();
        }
        Init_Picture(mData_info.m_type);
    }

    private void OnHeroListChanged()
    {
        // Runs again whenever the hero list changes, so a chosen hero who is no longer available
        // is cleared. The player's choice stays: with no hero chosen nothing changes, and a chosen
        // hero is shown again from the new list. This mirrors Init_Hero_Model without moving the
        // item.
        if (!isHero_Choiced) { return; }
        // When m_Hero_id is 0 while a hero still counts as chosen (as Init_Hero leaves it for
        // transport, aid and zone marches), the default hero for the march's hero state is looked
        // up instead.
        HeroInfo _info = m_Hero_id != 0 ? HeroMgr.Instance.heroGroup.Find(h => h.heroID == m_Hero_id) : HeroMgr.Instance.GetDefaultHeroForFunc(GetHeroState());
        if (_info != null)
        {
            // The energy plus button gets its handler only when a hero is available, as in
            // Init_Hero_Model.
            setButtonClickEvent(getChild("Top/Weight/Btn_Plus").GetComponent<UIButton>(), this, "On_Add_Energy");
            Init_Hero(_info);
        }
        else
        {
            noCanSelectHero.gameObject.SetActive(false);
            CancelSelect();
        }
        setButtonClickEvent(getChild("Top/Number/Btn_Plus").GetComponent<UIButton>(), this, "On_Add_Buff");
    }

    /// <summary>
    /// 远征主题图片
    /// </summary>
    /// <param name="_type"></param>
    private void Init_Picture(march_Type _type)
    {
        // The banner sprite follows the march type: one sprite for gathering and support marches,
        // one for resource and relic collection, and a battle sprite for everything else.
        switch (_type)
        {
            case march_Type.mass_prepare:
            case march_Type.march_massing_go:
            case march_Type.aid_army_go:
            case march_Type.zone_army_go:
                getElement<UISprite>("Top/sprite").spriteName = "Army_Aggregation";
                break;
            case march_Type.resource_go:
            case march_Type.excavate_relic_go:
                getElement<UISprite>("Top/sprite").spriteName = "Mail_Collection";
                break;
            default:
                getElement<UISprite>("Top/sprite").spriteName = "Army_Battle";
                break;
        }
    }

    private void ShowKey()
    {
        UILabel lbl;
        lbl = getElement<UILabel>("Top/Titile/lbl_Titile");
        // The title is chosen by march type; aid and zone support share one key, and every
        // unlisted type uses march_info_1.
        switch (mData_info.m_type)
        {
            case march_Type.mass_prepare:
                lbl.text = I18N.T("march_type_28");
                break;
            case march_Type.march_massing_go:
                lbl.text = I18N.T("march_type_29");
                break;
            case march_Type.tribeCastle_go:
                lbl.text = I18N.T("march_type_18");
                break;
            case march_Type.aid_army_go:
            case march_Type.zone_army_go:
                lbl.text = I18N.T("march_type_30");
                break;
            case march_Type.resource_go:
                lbl.text = I18N.T("march_type_31");
                break;
            case march_Type.excavate_relic_go:
                lbl.text = I18N.T("march_type_32");
                break;
            default:
                lbl.text = I18N.T("march_info_1");
                break;
        }

        lbl = getElement<UILabel>("Mid/Btn_Auto/Label");
        lbl.text = I18N.T("march_info_2");
        lbl = getElement<UILabel>("Mid/Btn_March/Label");
        lbl.text = I18N.T("march_info_3");
    }

    //联盟集结部队选择部队初始化
    private void Init_mass_model()
    {
        // Starting a mass march uses the same hero slot as an ordinary march; GetHeroState still
        // gives it its own hero choice type, mass.
        Init_Hero_Model();
    }

    // 盟友集结参加部队选择部队初始化
    private void Init_JoinMass_Model()
    {
        // The item slot takes the hero slot's position. No hero is set up in this mode, so
        // m_Hero_id stays 0 and the march goes out without a hero.
        m_PropItem = getChild("Mid/battleMass");
        m_PropItem.localPosition = heroItem_Pos.localPosition;
        m_PropItem.parent = heroItem_Pos;
        m_Prop_icon = getElement<UISprite>(m_PropItem, "Icon_Box");
        m_Prop_name = getElement<UILabel>(m_PropItem, "Lbl_name");
        m_Prop_count = getElement<UILabel>(m_PropItem, "Lbl_num");
        m_Prop_btn = getElement<UIButton>(m_PropItem, "Btn_prop");
        UILabel countLbl = getElement<UILabel>(m_PropItem, "Lbl_numName");
        countLbl.text = I18N.T("mass_35");
        countLbl = getElement<UILabel>(m_PropItem, "Btn_prop/Lbl_prop");
        countLbl.text = I18N.T("mass_34");
        setButtonClickEvent(m_Prop_btn, this, "Btn_OpenPropUI");
        m_Prop_name.text = I18N.T("union_battle_30");
        // Shows the no-item state until UserMassItem reports a chosen item.
        m_Prop_count.text = "0";
    }
    private void UserMassItem(CoreEvent<bool> user)
    {
        // An itemId of 0 means no item is chosen; the labels then go back to the no-item text.
        if (BattleMassDataMgr.Instance.ItemBattleMass.itemId != 0)
        {
            // The m_Prop_* labels written here are the ones Init_JoinMass_Model looks up.
            m_Prop_name.text = I18N.T(ConfigMgr.Instance.getValue(BattleMassDataMgr.Instance.ItemBattleMass.itemId, "key_name", "item_bag"));
            m_Prop_count.text = BattleMassDataMgr.Instance.ItemBattleMass.userItemNum.ToString();
            // Worked example: lastMarchTime 600 (stored unreduced by Count_March_Speed) and
            // itemLastMarchTime 0.25 give (int)(600 × 0.75) = 450. Since each call starts from the
            // stored unreduced time, choosing another item does not reduce an already reduced
            // time.
            int _time = (int)(BattleMassDataMgr.Instance.lastMarchTime * (1f - BattleMassDataMgr.Instance.itemLastMarchTime));
            m_lbl_Time.text = UIUsefulTool.FormatTimeStr(_time);
            March_Time = _time;
        }
        else
        {
            m_Prop_name.text = I18N.T("union_battle_30");
            m_Prop_count.text = "0";
        }
    }

    private void Init_Hero_Model()
    {
        // The default hero depends on GetHeroState, which maps the march type to a hero choice
        // type.
        HeroInfo _info = HeroMgr.Instance.GetDefaultHeroForFunc(GetHeroState());

        HeroItem.transform.localPosition = heroItem_Pos.localPosition;
        HeroItem.transform.parent = heroItem_Pos;

        //在第一次进入行军界面判断是否有将领可选，如果有，则显示将领携带信息，若没有，则提示“当前没有空闲将领可选”
        if (_info != null)
        {
            setButtonClickEvent(getChild("Top/Weight/Btn_Plus").GetComponent<UIButton>(), this, "On_Add_Energy");
            Init_Hero(_info);
        }
        else
        {
            // Without a free hero the slot shows the no-select text through CancelSelect, and the
            // energy plus button gets no handler.
            noCanSelectHero.gameObject.SetActive(false);
            CancelSelect();
        }

       
        // The buff plus button is bound whether or not a hero was found.
        setButtonClickEvent(getChild("Top/Number/Btn_Plus").GetComponent<UIButton>(), this, "On_Add_Buff");
    }

    public void Btn_OpenPropUI(GameObject go)
    {
        UILabel lbl = null;
        List<Army_Info> allist = new List<Army_Info>();
        int i = 0;
        // Counts are read back from the row labels. lbl_SelNum is written with N0 formatting, so
        // the thousands separators are stripped before parsing, and a label that does not parse
        // counts as 0.
        for (i = 0; i < ArmyGrid.transform.childCount; i++)
        {
            lbl = ArmyGrid.transform.GetChild(i).FindChild("NumSlider/lbl_SelNum").GetComponent<UILabel>();
            string _lbl_lessvalue_str = lbl.text.Replace(",", String.Empty);
            int _lbl_lessvalue = 0;
            int.TryParse(_lbl_lessvalue_str, out _lbl_lessvalue);
            if (_lbl_lessvalue > 0)
            {
                Army_Info _pre_info = new Army_Info();
                lbl = ArmyGrid.transform.GetChild(i).FindChild("lbl_ID").GetComponent<UILabel>();
                _pre_info.AID = uint.Parse(lbl.text);
                _pre_info.ACount = _lbl_lessvalue;
                allist.Add(_pre_info);
            }
        }
        // The item page opens only when at least one row has a positive count.
        if (allist.Count <= 0)
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("prompt_info_10"));
            return;
        }
        // The item type is set to AddMarchSpeed before the item page is opened.
        BattleMassDataMgr.Instance.MassItemType = MassItemType.AddMarchSpeed;
        UIMgr.Instance.Open(EUIPage.UI_Battle_Mass_User_Item);
    }

    //点击返回按钮
    public void Btn_ClosePanel(GameObject go)
    {
        Close();
        // Resets the hero picker's default that SelectHero may have set, so it does not carry over
        // to the next opening.
        UIHeroChangeCommon.defaultHeroID = 0;
        UIMgr.Instance.Close(EUIPage.UI_Empty);
    }

    //获取部队事件回调
    private void GetTroopInfoDone(CoreEvent<bool> e)
    {
        // isAcitive is set in OnFillPage, so only the first MARCH_GIFT_READ is handled, whatever
        // data it carries.
        if (isAcitive) return;
        GetTroopDone = e.Data;
        OnFillPage();
    }
    //获取武将事件回调
    private void GetHeroInfoDone(CoreEvent<bool> e)
    {
        GetHeroDone = e.Data;
        OnFillPage();
    }


    private void OnFillPage()
    {
        isAcitive = true;
        if (GetTroopDone && GetHeroDone)
        {
            InitmarchPrepare();
            // InitmarchPrepare has just reset isAutoSel to false, so this call fills the rows
            // rather than clearing them.
            if (!lbl_TroWaring.gameObject.activeInHierarchy)//兵种有数量，自动选择兵种
            {
                Btn_AutoSelect();
            }

        }
    }
    private void PressHeadPic(GameObject go, bool pressed)
    {
        // The pressed widget is a row's HeadPic. Its parent row was named with the troop id in
        // InitmarchPrepare, and that id is the fight_arms key used for the description.
        var _dicResInfo = ConfigMgr.Instance.getTable("fight_arms");
        var _strName = _dicResInfo[go.transform.parent.name]["description_key"];
        UIMgr.Instance.ExplainTips(I18N.T(_strName), pressed, go.transform.position, TipDirection.Lb2Rt, false, new Vector2(50, 50));
    }
    //初始化页面
    private void InitmarchPrepare()
    {
        UserCastleInfo _cityInfo;
        _cityInfo = DataMgr.Instance.GetCurCastleInfo();
        if (_cityInfo != null)
        {
            // Aid and join-mass marches are capped at the smaller of the requested m_Count and the
            // castle's MaxMarchCount; for example, m_Count 5000 with MaxMarchCount 8000 gives
            // 5000.
            if (mData_info.m_type == march_Type.aid_army_go || mData_info.m_type == march_Type.march_massing_go)
            {
                AllArmyCount = mData_info.m_Count > _cityInfo.MaxMarchCount ? _cityInfo.MaxMarchCount : mData_info.m_Count;
            }
            else
            {
                AllArmyCount = _cityInfo.MaxMarchCount;
            }
            // The totals restart from zero because every row is rebuilt with a count of 0.
            SelAllWeight = 0;
            SelArmyNum = 0;
            isAutoSel = false;

            // With no troops in the city, the auto button is disabled and no rows are built.
            if (DataMgr.Instance.GetCityArmyCount(DataMgr.CCastleGuid) <= 0)
            {
                DataMgr.Instance.whetherOpenSpacePage(0, "army_info_27", true, -335);
                var btn = getElement<UIButton>("Mid/Btn_Auto");
                var label = getElement<UILabel>("Mid/Btn_Auto/Label");
                if (btn != null && label != null)
                {
                    btn.state = UIButtonColor.State.Disabled;
                    btn.enabled = false;
                    UIUsefulTool.ChangeTextColor(label, TextColor.gray);
                }
                return;
            }

            var _dicResInfo = ConfigMgr.Instance.getTable("fight_arms");
            // Rows are created in the order SortTroops leaves the castle's troops in.
            _cityInfo.SortTroops();
            var _keyList = new List<string>(_cityInfo.Troops.Keys);
            EventDelegate _eventDelegate;
            var _weight = 0;

            int _num = 0;

            for (int i = 0; i < _keyList.Count; i++)
            {
                // Troop types whose fight_arms type starts with "5" never get a row; transport
                // marches also skip two race values.
                if (_dicResInfo[_keyList[i]]["type"].Substring(0, 1) == "5")
                    continue;

                if (mData_info.m_type == march_Type.transport_army_go && (_dicResInfo[_keyList[i]]["race"].Equals("11") || _dicResInfo[_keyList[i]]["race"].Equals("12")))
                    continue;

                // Only types with a nonzero normal count get a row, and that count becomes the
                // row's slider maximum.
                _num = _cityInfo.GetTroopNormalNum(_keyList[i]);

                if (_num != 0)
                {
                    _weight = int.Parse(_dicResInfo[_keyList[i]]["weight"]);
                    // Values are written onto the template before cloning, so a freshly cloned row
                    // starts with them; a row reused from armsItem does not get them and is only
                    // renamed.
                    TItem_Pic.spriteName = _dicResInfo[_keyList[i]]["icon"];
                    m_Item_Rank.spriteName = string.Format("Spr_LianMeng_{0}", _dicResInfo[_keyList[i]]["lv"]);
                    TItem_ID.text = _keyList[i];
                    TItem_Name.text = I18N.T(_dicResInfo[_keyList[i]]["key_name"]);
                    TItem_SelNum.text = "0";
                    TroopItem.transform.FindChild("lbl_Before").GetComponent<UILabel>().text = "0";

                    GameObject go = null;

                    if (!armsItem.TryGetValue(_keyList[i], out go))
                    {
                        go = Instantiate(TroopItem) as GameObject;
                        armsItem[_keyList[i]] = go;
                        ItemGroup.Add(go);
                    }

                    // A destroyed Unity object compares as false, so a cached row that no longer
                    // exists is skipped.
                    if (!go)
                        continue;

                    go.name = _keyList[i];

                    var lbl_before = go.transform.FindChild("lbl_Before").GetComponent<UILabel>();
                    var sld = go.transform.FindChild("NumSlider").GetComponent<UISlider>();
                    // Handlers are cleared before new ones are added, so a reused row does not run
                    // them twice.
                    sld.onChange.Clear();

                    var lbl_Sel = go.transform.FindChild("NumSlider/lbl_SelNum").GetComponent<UILabel>();

                    var input = go.transform.FindChild("NumSlider/spr_Input").GetComponent<UIInput>();
                    input.onChange.Clear();
                    input.onSubmit.Clear();
                    setButtonPressEvent(go.transform.FindChild("HeadPic").gameObject, PressHeadPic);
                    // Clicking the input runs clear_Input_Lable with this row's slider and input.
                    setButtonClickEvent(input.transform.GetComponent<UIButton>(), this, "clear_Input_Lable", sld, input);

                    // EventDelegate binds by method name and fills parameters by position, so
                    // these lists must match the parameter order of OnSliderChange,
                    // SelArmyNumChange and NullValueValidate. The slider change goes to the first,
                    // the input change to the second and submit to the third. The row maximum,
                    // weight and id are fixed when the row is built.
                    _eventDelegate = new EventDelegate(this, "OnSliderChange");
                    _eventDelegate.parameters[0] = new EventDelegate.Parameter(sld);
                    _eventDelegate.parameters[1] = new EventDelegate.Parameter(input);
                    _eventDelegate.parameters[2] = new EventDelegate.Parameter(_num);
                    _eventDelegate.parameters[3] = new EventDelegate.Parameter(lbl_before);
                    sld.onChange.Add(_eventDelegate);

                    _eventDelegate = new EventDelegate(this, "SelArmyNumChange");
                    _eventDelegate.parameters[0] = new EventDelegate.Parameter(input);
                    _eventDelegate.parameters[1] = new EventDelegate.Parameter(sld);
                    _eventDelegate.parameters[2] = new EventDelegate.Parameter(lbl_Sel);
                    _eventDelegate.parameters[3] = new EventDelegate.Parameter(lbl_before);
                    _eventDelegate.parameters[4] = new EventDelegate.Parameter(_num);
                    _eventDelegate.parameters[5] = new EventDelegate.Parameter(_weight);
                    _eventDelegate.parameters[6] = new EventDelegate.Parameter(uint.Parse(_keyList[i]));
                    input.onChange.Add(_eventDelegate);

                    _eventDelegate = new EventDelegate(this, "NullValueValidate");
                    _eventDelegate.parameters[0] = new EventDelegate.Parameter(input);
                    _eventDelegate.parameters[1] = new EventDelegate.Parameter(sld);
                    _eventDelegate.parameters[2] = new EventDelegate.Parameter(lbl_Sel);
                    _eventDelegate.parameters[3] = new EventDelegate.Parameter(lbl_before);
                    _eventDelegate.parameters[4] = new EventDelegate.Parameter(_weight);
                    _eventDelegate.parameters[5] = new EventDelegate.Parameter(uint.Parse(_keyList[i]));
                    input.onSubmit.Add(_eventDelegate);

                    UIUsefulTool.SetGridChild(go, ArmyGrid.transform);
                }
            }

            // The selected count is shown with a trailing slash next to the cap, e.g. "1,200/"
            // beside "5,000".
            lbl_AllArmy.text = AllArmyCount.ToString("N0");
            lbl_SelArmy.text = string.Format("{0:N0}/", SelArmyNum);

            ArmyGrid.Reposition();
            Change_Weight_HeroEnergy();
            Count_March_Speed();
            // ItemGroup only grows when a row is cloned, so an empty list means no troop type
            // qualified, on this build or any earlier one.
            if (ItemGroup.Count == 0)
            {
                DataMgr.Instance.whetherOpenSpacePage(0, "army_info_27", true, -335);
            }
        }
    }

    private void HeroChangeCommon_HeroSelectFunc(HeroInfo m_info)
    {
        // Receives the hero picked on the hero picker page.
        Init_Hero(m_info);
    }

    private void Init_Hero(HeroInfo h_info)
    {
        // isHero_Choiced and cancelHero are set for every hero passed in, even when a branch below
        // then blocks the hero or CancelSelect clears them again.
        isHero_Choiced = true;
        cancelHero = true;
        m_Hero_id = h_info.heroID;
        HItem_Pic.spriteName = HeroMgr.Instance.ShowHeroIcon(h_info.heroFace, 1);
        HItem_Pic_Bg.SetActive(false);
        HItem_Lv.text = h_info.heroLevel.ToString();
        HItem_Name.text = h_info.heroName;
        noCanSelectHero.gameObject.SetActive(true);
        heroInfoParant.gameObject.SetActive(true);
        noSelectHero.gameObject.SetActive(false);

        // Transport, aid and zone marches show the hero in red with its state text but send no
        // hero: m_Hero_id goes back to 0 and the block overlay covers the slot.
        if(mData_info.m_type == march_Type.transport_army_go 
            || mData_info.m_type == march_Type.aid_army_go
            || mData_info.m_type == march_Type.zone_army_go)
        {
            HItem_Name.text = string.Format("[F65533]{0}[-]", h_info.heroName + "(" + HeroMgr.Instance.GetStateStrByState(h_info.heroState) + ")");
            m_Hero_id = 0;
            heroInfo.gameObject.SetActive(false);
            m_Hero_block.SetActive(true);
        }
        else if (h_info.heroState != 1)
        {
            noCanSelectHero.gameObject.SetActive(false);
            CancelSelect();
        }
        else
        {
            noCanSelectHero.gameObject.SetActive(false);
            heroInfo.gameObject.SetActive(true);
            HItem_Name.text = string.Format("[FFFFFF]{0}[-]", h_info.heroName);
            m_Hero_id = h_info.heroID;
            m_Hero_block.SetActive(false);
        }
        // The load or energy figure and the march time both depend on m_Hero_id, so both are
        // recomputed after every branch.
        Change_Weight_HeroEnergy();
        Count_March_Speed();
    }

    private void CancelSelect()
    {
        // Shows the empty slot and clears the hero; after this, SelectHero opens the picker
        // without a default hero.
        heroInfoParant.gameObject.SetActive(false);
        HItem_Pic.spriteName = "Hero_black";
        HItem_Pic_Bg.SetActive(true);
        cancelHero = false;
        isHero_Choiced = false;
        m_Hero_id = 0;
        noSelectHero.gameObject.SetActive(true);
        Change_Weight_HeroEnergy();
        Count_March_Speed();
    }

    /// <summary>
    /// Turns the slider position into a count for this row, at most maxNum, and writes it to the
    /// input. The totals are updated by SelArmyNumChange, the input's change handler, not here.
    /// </summary>
    public void OnSliderChange(UISlider slider, UIInput input, int maxNum, UILabel lbl_before)
    {
        int _before = int.Parse(lbl_before.text);
        int value = Mathf.RoundToInt(slider.value * maxNum);

        // Worked example: cap 1000, SelArmyNum 800, this row's lbl_Before 100, maxNum 500, slider
        // 0.8. That gives value 400, and 800 − 100 + 400 = 1100 exceeds the cap, so the room left
        // is 1000 − 800 + 100 = 300, and the slider is set to 0.6 with the input at "300".
        if (SelArmyNum - _before + value > AllArmyCount)
        {
            slider.value = (float)(AllArmyCount - SelArmyNum + _before) / (float)maxNum;
            input.value = (AllArmyCount - SelArmyNum + _before).ToString();
        }
        else
        {
            input.value = value.ToString();
        }
    }

    /// <summary>
    /// 出征行军选择UI变化
    /// </summary>
    /// <param name="input"></param>
    /// <param name="slider"></param>
    /// <param name="lbl_sel"></param>
    /// <param name="lbl_before"></param>
    /// <param name="maxNum"></param>
    /// <param name="weight"></param>
    /// <param name="_id"></param>
    private void SelArmyNumChange(UIInput input, UISlider slider, UILabel lbl_sel, UILabel lbl_before, int maxNum, int weight, uint _id)
    {
        // An empty field is left alone while typing; NullValueValidate turns it into 0 on submit.
        if (input.value == String.Empty)
        {
            return;
        }
        var _before = int.Parse(lbl_before.text);
        var _now = int.Parse(input.value);
        // The march list is updated after clamping below, since clamping can take a typed
        // positive value to zero when the other rows already fill the cap.
        if (_now > maxNum) _now = maxNum;
        // On overflow, this row's previous count is first taken out of both totals, and it then
        // gets only the room left. Example: cap 1000, SelArmyNum 800, before 100, typed 400 →
        // SelArmyNum 700, before 0, now 300, and after the update below SelArmyNum is 1000.
        if (SelArmyNum - _before + _now > AllArmyCount)
        {
            SelArmyNum -= _before;
            SelAllWeight -= _before * weight;
            _before = 0;
            _now = AllArmyCount - SelArmyNum;
        }
        Count_Army_List(_before, _now, _id);
        // lbl_Before stores the count this row now contributes, so the next change can apply only
        // the difference.
        lbl_before.text = _now.ToString();
        input.value = _now.ToString();
        lbl_sel.text = _now.ToString("N0");
        // Both totals change by the difference, which is why lbl_Before must always match what is
        // included in them.
        SelArmyNum += _now - _before;
        SelAllWeight += (_now - _before) * weight;
        Change_Weight_HeroEnergy();

        // A negative sum is clamped to 0 before it is shown.
        SelArmyNum = SelArmyNum >= 0 ? SelArmyNum : 0;
        lbl_SelArmy.text = string.Format("{0:N0}/", SelArmyNum);
        // The slider is moved to match the count, so OnSliderChange runs with a value that already
        // fits the cap.
        slider.value = (float)_now / (float)maxNum;
    }

    private void NullValueValidate(UIInput input, UISlider slider, UILabel lbl_sel, UILabel lbl_before, int weight, uint _id)
    {
        // On submit of an empty field the row is set to 0, and its earlier count is removed from
        // both totals and, through Count_Army_List, from curAlist.
        if (input.value == String.Empty)
        {
            input.value = "0";
            var _before = int.Parse(lbl_before.text);
            var _now = 0;
            lbl_before.text = "0";
            Count_Army_List(_before, _now, _id);
            SelArmyNum += _now - _before;
            SelAllWeight += (_now - _before) * weight;
            Change_Weight_HeroEnergy();
            lbl_SelArmy.text = string.Format("{0:N0}/", SelArmyNum);
            slider.value = 0;
        }
    }

    private void clear_Input_Lable(UISlider _slid, UIInput _input)
    {
        // The slider is zeroed first; the input is then blanked, and SelArmyNumChange ignores a
        // blank input until a value is typed.
        _slid.value = 0f;
        _input.value = string.Empty;
    }

    private void Change_Weight_HeroEnergy()
    {
        var cityInfo = DataMgr.Instance.GetCurCastleInfo();
        // Hero bonuses from CreaterProperty are percentages and are scaled by 0.01 below, while
        // the city buff fractions are added as they are.
        var reduceValue = UIDailyTask.CreaterProperty(m_Hero_id, "hero_energy_consume_down"); // 将领能量消耗降低；
        float weightValue = 0;
        int _eng = 1;
        string _result = string.Empty;
        switch (mData_info.m_type)
        {
            case march_Type.tribeCastle_go://攻打野蛮部落
                _result = ConfigMgr.Instance.getValue(DataMgr.Instance.SelectDetialInfo.id, "tili", "map_barbarian_camp");
                // The energy cost defaults to 1 when the config has no value for the target.
                if (!string.IsNullOrEmpty(_result)) _eng = int.Parse(_result);
                reduceValue += UIDailyTask.CreaterProperty(m_Hero_id, "barbarian_energy_down");

                // Worked example: cost 10, hero reductions 20, city Hero_Energy_Down 0.1 and
                // Tribe_Energy_Down 0 give 10 × (1 − (0.2 + 0.1)) = 7, shown against the current
                // hero points.
                weightValue = _eng * (1 - (reduceValue * 0.01f + cityInfo.BuffAttri.Hero_Energy_Down + cityInfo.BuffAttri.Tribe_Energy_Down));
                lbl_AWeight.text = string.Format("{0:N0}/{1:N0}", weightValue, DataMgr.Instance.UserData.HeroPoint.CurrentNum);
                spr_Energy_Icon.SetActive(true);
                break;
            case march_Type.hero_go://讨伐妖兽
                _result = FGetTableValue.Get_Boss_Content(DataMgr.Instance.SelectDetialInfo.id, "tili");
                if (!string.IsNullOrEmpty(_result)) _eng = int.Parse(_result);
                reduceValue += UIDailyTask.CreaterProperty(m_Hero_id, "monster_energy_down");

                // Monster_Energy_Down is scaled by 0.0001 here, unlike the other city buff in the
                // same sum.
                weightValue = _eng * (1 - (reduceValue * 0.01f + cityInfo.BuffAttri.Monster_Energy_Down * 0.0001f + cityInfo.BuffAttri.Hero_Energy_Down));
                lbl_AWeight.text = string.Format("{0:N0}/{1:N0}", weightValue, DataMgr.Instance.UserData.HeroPoint.CurrentNum);
                spr_Energy_Icon.SetActive(true);
                break;
            case march_Type.hero_back://妖兽撤回
            default:
                // Other marches show load: SelAllWeight × (hero weight bonus × 0.01 + city
                // Weright_Added). For example, 1000 × (0.5 + 0.2) = 700.
                var _weightValue = UIDailyTask.CreaterProperty(m_Hero_id, "weight") * 0.01f;
                lbl_AWeight.text = string.Format("{0:N0}", SelAllWeight * (_weightValue+cityInfo.BuffAttri.Weright_Added));
                spr_Weight_Icon.SetActive(true);
                break;
        }
    }

    private void SendmarchRequest()
    {
        List<Army_Info> Alist = new List<Army_Info>();
        int allcount = 0;
        UILabel lbl = null;
        int i = 0;
        // Rows with a positive count become Army_Info entries, and allcount sums them for the cap
        // check and for joining a mass.
        for (i = 0; i < ArmyGrid.transform.childCount; i++)
        {
            lbl = ArmyGrid.transform.GetChild(i).FindChild("NumSlider/lbl_SelNum").GetComponent<UILabel>();
            string _lbl_lessvalue_str = lbl.text.Replace(",", String.Empty);
            int _lbl_lessvalue = 0;
            int.TryParse(_lbl_lessvalue_str, out _lbl_lessvalue);
            if (_lbl_lessvalue > 0)
            {
                Army_Info _pre_info = new Army_Info();
                lbl = ArmyGrid.transform.GetChild(i).FindChild("lbl_ID").GetComponent<UILabel>();
                _pre_info.AID = uint.Parse(lbl.text);
                _pre_info.ACount = _lbl_lessvalue;
                Alist.Add(_pre_info);
                allcount += _lbl_lessvalue;
            }
        }

        // The send stops, with its own dialog, if nothing is selected, if the march queue is full,
        // or if the sum is above the cap, in that order.
        if (Alist.Count == 0)
        {
            UIMgr.Instance.PopupDialog(null, I18N.T("alliance_administration_11_1"), I18N.T("research_16"), I18N.T("prompt_info_59"));
            return;
        }

        if (DataMgr.Instance.GetCurCastleInfo().GetTimeQueue(TimeQueueType.March).HasOverMaxNum())
        {
            UIMgr.Instance.PopupDialog(null, I18N.T("alliance_administration_11_1"), I18N.T("research_16"), I18N.T("prompt_info_60"));
            return;
        }
        if (allcount > AllArmyCount)
        {
            UIMgr.Instance.PopupDialog(null, I18N.T("alliance_administration_11_1"), I18N.T("research_16"), I18N.T("prompt_info_61"));
            return;
        }



        switch (mData_info.m_type)
        {
            case march_Type.mass_prepare:
            case march_Type.march_massing_go:
            case march_Type.aid_army_go:
            case march_Type.attack_league_go:
            case march_Type.attack_go:
            case march_Type.zone_attack_go:
                {
                    UserCastleInfo _castle = DataMgr.Instance.GetCurCastleInfo();
                    List<uint> _buffList = _castle.CityBuffList;
                    // Attack and mass marches ask for confirmation when the city holds any of
                    // these four buff ids; RealSendMarch runs only if the dialog returns 1.
                    int _index = _buffList.FindIndex(x => (x == 20101u ||
                                                        x == 20102u ||
                                                        x == 20103u ||
                                                        x == 20104u));
                    if (_index > -1)
                    {
                        UIMgr.Instance.PopupDialog((select) =>
                        {
                            if (select == 1)
                            {
                                RealSendMarch(Alist, allcount);
                            }
                        }, I18N.T("alliance_administration_11_1"), I18N.T("research_btn_2"), I18N.T("research_16"), I18N.T("magic_prompt_4"));
                    }
                    else
                    {
                        RealSendMarch(Alist, allcount);
                    }
                    return;
                }
                default:
                break;
        }
        // All other march types are sent without a confirmation.
        RealSendMarch(Alist, allcount);
    }

    private void RealSendMarch(List<Army_Info> Alist, int allcount)
    {
        marchinfo _info = new marchinfo();

        _info.TargetX = mData_info.Pos_X;
        _info.TargetY = mData_info.Pos_Y;
        // HeroID is m_Hero_id only while a hero counts as chosen; transport, aid and zone marches
        // also send 0, because Init_Hero clears the id for them.
        if (isHero_Choiced == true)
        {
            _info.HeroID = m_Hero_id;
        }
        else
        {
            _info.HeroID = 0;
        }
        _info.Alist = Alist;
        _info.MType = mData_info.m_type;
        _info.Kingdom_id = DataMgr.CKingID;

        switch (mData_info.m_type)
        {
            case march_Type.mass_prepare:
                // Starting a mass and joining one go through BattleMassDataMgr; joining also
                // passes the total troop count.
                BattleMassDataMgr.Instance.Send_Battle_Mass_Request(_info);
                break;
            case march_Type.march_massing_go:
                BattleMassDataMgr.Instance.Send_Battle_Mass_March_request(_info, allcount);
                break;
            case march_Type.attack_go:
            case march_Type.attack_league_go:
            case march_Type.zone_attack_go:
                // Attack marches and the default case send March_Time along with the march info.
                NetMgr.Instance.UINetKingdomMap.Send_march_Request(_info, March_Time);
                break;
            case march_Type.tribeCastle_go:     //攻打野蛮城，校验体力值
                // A barbarian castle attack needs a hero and troops, and the hero points must be
                // above the configured cost; points equal to the cost are not enough.
                if (_info.HeroID == 0 || _info.Alist == null || _info.Alist.Count == 0)
                {
                    UIMgr.Instance.PopupDialog(null, I18N.T("alliance_administration_11_1"), I18N.T("research_16"), I18N.T("prompt_info_77"));
                    break;
                }
                else if (DataMgr.Instance.UserData.HeroPoint.CurrentNum <= long.Parse(ConfigMgr.Instance.getValue(DataMgr.Instance.CSPointInfo.castle_Army_ID, "tili", "map_barbarian_camp")))
                {
                    // Any running guide is stopped before the not-enough-points dialog is shown.
                    GuideMgr.Instance.StopGuilde(false);
                    UIMgr.Instance.PopupDialog(null, I18N.T("alliance_administration_11_1"), I18N.T("research_16"), I18N.T("prompt_info_76"));
                    break;
                }
                else
                {
                    NetMgr.Instance.UINetKingdomMap.Send_march_Request(_info, March_Time);
                }
                break;
            default:
                NetMgr.Instance.UINetKingdomMap.Send_march_Request(_info, March_Time);
                break;
        }
    }

    /// <summary>
    /// 将领选择
    /// </summary>
    /// <param name="go"></param>
    private void SelectHero(GameObject go)
    {
        //将领选择状态设置

        HeroMgr.Instance.CurrentHeroChoiseType = GetHeroState();

        // The current hero becomes the picker's default only while one is chosen; the pick comes
        // back through HeroChangeCommon_HeroSelect to Init_Hero.
        if (cancelHero)
        {
            UIHeroChangeCommon.defaultHeroID = m_Hero_id;
        }

        UIMgr.Instance.Open(EUIPage.UI_HeroChangeCommon, DataMgr.CCastleGuid);
    }

    private HeroMgr.CommonHeroChoise GetHeroState()
    {
        // Types not listed below, such as transport, aid, zone support and joining a mass, keep
        // the adventure choice type.
        HeroMgr.CommonHeroChoise _state = HeroMgr.CommonHeroChoise.adventure;
        switch (mData_info.m_type)
        {
            case march_Type.resource_go://派遣采集
            case march_Type.station_go://派遣侦查
            case march_Type.attack_league_go://攻打联盟
            case march_Type.excavate_relic_go://派遣遗迹
                _state = HeroMgr.CommonHeroChoise.Expeditions;//派遣为空闲
                break;
            case march_Type.mass_prepare://开启集结
                _state = HeroMgr.CommonHeroChoise.mass;//动态查询可选择将领
                break;
            case march_Type.hero_go://讨伐妖兽
            case march_Type.tribeCastle_go://攻打野蛮城
                _state = HeroMgr.CommonHeroChoise.attackmonster;//讨伐妖兽为空闲无远征
                break;
            case march_Type.attack_go:   //攻打(君主，城市，寨子，远程据点，叛军)
            case march_Type.zone_attack_go://攻打区域战
                _state = HeroMgr.CommonHeroChoise.Expeditions;//远征为正在配置和空闲
                break;
        }
        return _state;
    }

    /// <summary>
    /// Switches the hero in or out for the march-time calculation only, keeping the removed id in
    /// m_Default_Hero_id; the slot display and load figure are not changed.
    /// </summary>
    private void HeroItemToggle(GameObject go)
    {
        if (isHero_Choiced)
        {
            m_Default_Hero_id = m_Hero_id;
            m_Hero_id = 0;
            isHero_Choiced = !isHero_Choiced;
        }
        else
        {
            m_Hero_id = m_Default_Hero_id;
            isHero_Choiced = !isHero_Choiced;
        }
        Count_March_Speed();
    }

    /// <summary>
    /// 自动选择行军值
    /// </summary>
    private void Btn_AutoSelect()
    {

        // With no troops in the city the button does nothing.
        if (DataMgr.Instance.GetCityArmyCount(DataMgr.CCastleGuid) <= 0)
        {
            return;
        }

        var castle = DataMgr.Instance.GetCurCastleInfo();
        if (castle==null)
        {
            Log.ETag("castle","获取当前城堡信息失败");
            return;
        }
        Log.DTag("marchPrepare", "isAutoSel:{0},GuideMgr.Instance.IsGuideing:{1}", this.isAutoSel, GuideMgr.Instance.IsGuideing);
        // There are three modes: a press that follows an auto-fill clears every row, unless a
        // guide is running; resource collection fills up to the tile's capacity; every other march
        // fills rows by fight value.
        if (isAutoSel && !GuideMgr.Instance.IsGuideing)  //点击按钮后发送，自动选择状态为TRUE，此时为第二次点击，为手动清零
        {
            if (ArmyGrid)
            {
                for (int i = 0; i < ArmyGrid.transform.childCount; i++)
                {
                    var trans = ArmyGrid.transform.GetChild(i);
                    if (!trans)
                    {
                        Log.ETag("marchPrepare","获取ArmyGrid child失败");
                        continue;
                    }
                    var slider = getElement<UISlider>(trans, "NumSlider");
                    if (slider)
                    {
                        // Zeroing the slider and then setting the input to "0" takes the row's
                        // count out of the totals through the row handlers.
                        slider.value = 0;
                    }
                    else
                    {
                        Log.ETag("marchPrepare","获取UISlider失败");
                    }
                    var inputNum = getElement<UIInput>(trans, "NumSlider/spr_Input");
                    if (inputNum)
                    {
                        inputNum.value = "0";
                    }
                    else
                    {
                        Log.ETag("marchPrepare","获取UIInput失败");
                    }
                }
                isAutoSel = false;
            }
            else
            {
                Log.ETag("marchPrepare","ArmyGrid为空");
            }
        }
        else if (!isAutoSel && mData_info != null && mData_info.m_type == march_Type.resource_go)
        {
            if (DataMgr.Instance.CSPointInfo == null)
            {
                Log.ETag("marchPrepare","王国地图地格信息为空");
                return;
            }

            if (ArmyGrid == null)
            {
                Log.ETag("marchPrepare","ArmyGrid为空");
                return;
            }
            if (castle.BuffAttri == null)
            {
                Log.ETag("marchPrepare","castle.BuffAttri为空");
                return;
            }
            //采集上限人数
            var armyCountLimit = DataMgr.Instance.CSPointInfo.res_army_count;
            // Per-troop load is the fight_arms weight × (hero weight bonus × 0.01 + city
            // Weright_Added); rows are filled in grid order until res_army_count is used up.
            var reduceValue = UIDailyTask.CreaterProperty(m_Hero_id, "weight") * 0.01f;

            for (int i = 0; i < ArmyGrid.transform.childCount; i++)
            {
                var trans = ArmyGrid.transform.GetChild(i);
                if (!trans)
                {
                    Log.ETag("marchPrepare","获取ArmyGrid child失败");
                    continue;
                }
                var lbl_id = getElement<UILabel>(trans, "lbl_ID");
                if (lbl_id == null)
                {
                    Log.ETag("marchPrepare","获取lbl_ID失败");
                    continue;
                }
                var _id = lbl_id.text;
                var armyCount = castle.GetTroopNormalNum(_id);
                var result = ConfigMgr.Instance.getValue(_id, "weight", "fight_arms", true);
                if (string.IsNullOrEmpty(result))
                {
                    Log.ETag("marchPrepare", "读取不到记录,id：{0}", _id);
                    continue;
                }
                var weightValue = float.Parse(result);
                weightValue = weightValue * (reduceValue + castle.BuffAttri.Weright_Added);
                // Worked example: limit 10000; a row of 3000 troops at 2 load each needs 6000 <
                // 10000, so it is filled and 4000 remains. A next row of 5000 troops at 3 each
                // needs 15000, so it gets ceil(4000 / 3) = 1334 troops, slider 1334 / 5000 =
                // 0.2668, and the loop stops.
                if (armyCountLimit > (int)((float)armyCount * weightValue))
                {
                    var sld = getElement<UISlider>(trans, "NumSlider");
                    // Setting a slider goes through OnSliderChange, so the troop cap AllArmyCount
                    // still limits each row.
                    if (sld) sld.value = 1;
                    else { Log.ETag("marchPrepare","获取UISlider失败"); }

                    armyCountLimit -= (int)((float)armyCount * weightValue);
                }
                else
                {
                    var trp = Mathf.CeilToInt(armyCountLimit / weightValue);
                    var sld = getElement<UISlider>(trans, "NumSlider"); ;
                    if (sld) sld.value = (float)trp / (float)armyCount;
                    else Log.ETag("marchPrepare","获取UISlider失败");
                    break;
                }
            }

            isAutoSel = true;
        }
        else
        {
            Log.DTag("marchPrepare","else");
            int id = 0;
            int point = 0;
            int max = 0;
            int max_hid = 0;

            if (ArmyGrid == null)
            {
                Log.ETag("marchPrepare","ArmyGrid为空");
                return;
            }

            // There are as many passes as rows; each pass sets one row's slider to full and
            // shrinks item_num by one.
            int item_num = ArmyGrid.transform.childCount;

            while (item_num > 0)
            {
                for (int i = 0; i < item_num; i++)
                {
                    if (ArmyGrid.transform.GetChild(i) == null)
                    {
                        Log.ETag("marchPrepare","获取ArmyGrid child失败");
                        continue;
                    }

                    var lbl_id = getElement<UILabel>(ArmyGrid.transform.GetChild(i), "lbl_ID");

                    if (lbl_id == null)
                    {
                        Log.ETag("marchPrepare","查找不到lbl_ID");
                        continue;
                    }

                    //解决当lbl_id中text为空时，int.parse(string.Empty)的报错，然后直接跳转到for循环中
                    if (String.IsNullOrEmpty(lbl_id.text))
                    {
                        Log.ETag("marchPrepare","lbl_ID内容为空");
                        continue;
                    }

                    id = int.Parse(lbl_id.text);

                    var result = ConfigMgr.Instance.getValue(id, "fightvalue", "fight_arms");

                    if (string.IsNullOrEmpty(result))
                    {
                        Log.ETag("marchPrepare", "查找不到记录,Id:{0}", id);
                        continue;
                    }

                    point = int.Parse(result);

                    // The comparison is strict, so on a tie the earlier row wins, and if no row's
                    // fight value is above 0, max_hid stays 0 and the first child is used.
                    if (point > max)
                    {
                        max = point;
                        max_hid = i;
                    }
                }

                var grid = ArmyGrid.transform.GetChild(max_hid);

                if (grid == null)
                {
                    --item_num;
                    Log.ETag("marchPrepare","获取child失败,hid:{0}",max_hid);
                    continue;
                }

                --item_num;
                var slider = getElement<UISlider>(grid, "NumSlider");
                if (slider)
                {
                    // Rows filled earlier keep their full count, because OnSliderChange gives
                    // later rows only the room left under the cap.
                    slider.value = 1;
                }
                else
                {
                    Log.ETag("marchPrepare","获取sld失败");
                }
                // The row is re-attached to the grid, and Reposition lays the grid out again after
                // all passes.
                grid.parent = ArmyGrid.transform;
                max = 0;
                max_hid = 0;
            }

            ArmyGrid.Reposition();
            isAutoSel = true;
        }
    }

    /// <summary>
    /// 添加精力器铜
    /// </summary>
    /// <param name="go"></param>
    private void On_Add_Energy(GameObject go)
    {
        // Closes this screen and opens the speed-up page filtered to res_7, clearing the picker's
        // default hero first, as Btn_ClosePanel does.
        Close();
        UIHeroChangeCommon.defaultHeroID = 0;
        UIMgr.Instance.Open(EUIPage.UI_SpeedUp,new SpeedUIDataOnlyUse("res_7", string.Empty));
    }

    private void On_Add_Buff(GameObject go)
    {
        // Closes this screen and opens the buff list.
        Close();
        UIMgr.Instance.Open(EUIPage.UI_BuffList, 0);
    }

    /// <summary>
    /// 行军时间进行
    /// </summary>
    /// <param name="_before"></param>
    /// <param name="_Now"></param>
    /// <param name="_id"></param>
    private void Count_Army_List(int _before, int _Now, uint _id)
    {
        // Only a change between zero and a positive count alters curAlist and recomputes the time;
        // changing a row from 100 to 300 leaves the list and the time as they were.
        int _nullID = 0;
        //增加uid=0的兵种的行军时间影响
        if (_Now > 0 && _before == 0)  //新增大于0的部队，把uid加入到行军队列中
        {
            // An id already in the list is not added twice.
            for (int i = 0; i < curAlist.Count; i++)
            {
                if (curAlist[i] == _id)
                {
                    return;
                }
            }
            curAlist.Add(_id);
            Count_March_Speed();
        }
        else if (_Now == 0 && _before > 0)  //修改部队为0后，把uid从行军队列中剔除
        {
            // Removing the id recomputes the time only if it was in the list.
            for (int i = 0; i < curAlist.Count; i++)
            {
                if (curAlist[i] == _id)
                {
                    curAlist.Remove(_id);
                    Count_March_Speed();
                    return;
                }
            }
        }
    }

    private void Count_March_Speed()
    {
        var CurInfo = DataMgr.Instance.GetCurCastleInfo();
        // The gain is shown as a percentage with two decimals; for example, dealnum 2550 gives
        // "+25.50%".
        var dealnum = March_Time_Compute.Get_March_Speed_Gain(m_Hero_id, mData_info.m_type);
        m_lbl_Gain.text = string.Format("+{0:N2}%", dealnum / 100f);
        var time = March_Time_Compute.Get_March_Speed_Time(dealnum, m_Hero_id, curAlist, mData_info.m_type, CurInfo.PosX, CurInfo.PosY, mData_info.Pos_X, mData_info.Pos_Y);
        // When joining a mass, the unreduced time is stored in lastMarchTime for UserMassItem, and
        // the chosen item's fraction is then subtracted: 600 with 0.25 gives 600 − 150 = 450.
        if (mData_info.m_type == march_Type.march_massing_go)
        {
            BattleMassDataMgr.Instance.lastMarchTime = time;
            time -= (int)((float)time * BattleMassDataMgr.Instance.itemLastMarchTime);
        }
        m_lbl_Time.text = UIUsefulTool.FormatTimeStr(time);
        March_Time = time;

    }
    private void Guid_March_Btn()
    {
        // PlayerPrefs.GetInt returns 0 for a key that was never set, so the effect is shown on the
        // first opening on a device and never again after the key is set to 1.
        if (PlayerPrefs.GetInt(payersPrefs_str) == 0)
        {
            PlayerPrefs.SetInt(payersPrefs_str, 1);
            getChild("Mid/Btn_March/FX").gameObject.SetActive(true);
        }
    }
}
