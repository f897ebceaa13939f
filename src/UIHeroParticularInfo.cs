/*
 * Runs the hero detail page for the current hero and shows its name, experience bar, ten equipment
 * slots, three skill icons and a 3D model. Open requests the page prefab, and fillContent then
 * binds every widget through InitPage before the other fill steps, which read those fields. Two
 * sub-panels, rename and change-equipment, sit inside the same page: SetSecondUIPos shows one by
 * moving it to the local origin and hides it by moving it far away, and it hides the model and
 * effects while a panel is up. Events from EventSysteam and EventMgr redraw the slots, the name
 * and the experience bar, and CurrentEquip records the slot opened last so that equip or unequip
 * events update the right one. Heroes in state 3 or 7 get a prison overlay with its own buttons
 * and a countdown, and closing the page shows again any pages that fillContent hid.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using proto.new_message;
using UnityEngine;

public class UIHeroParticularInfo : UIBase
{
    /// <summary>
    /// Receives armes_a, armes_b and armes_c each time ShowArmesIcon runs; its indexes line up with
    /// the list passed to that method.
    /// </summary>
    private readonly List<UISprite> ArmesGroup = new List<UISprite>();

    /// <summary>
    /// Maps skill position 1, 2 or 3 to its bottom widget; ShowBottomSkillIcon rebuilds it, and the
    /// keys of skillGroupByHeroID entries are used to index it.
    /// </summary>
    private readonly Dictionary<int, SkillGroupItem> SkillIconGroup = new Dictionary<int, SkillGroupItem>();
    private UIButton Btn_return;
    private UnityEngine.Transform modelParent;
    private UISlider m_ProgressBar;
    private UILabel progressbaeLable;
    private UILabel LvLable;
    private UIButton addButton;
    private UIButton BeginnerButton;
    private UILabel heroName;
    private EquipItem leftIcon_a;
    private EquipItem leftIcon_b;
    private EquipItem leftIcon_c;
    private EquipItem leftIcon_d;
    private EquipItem leftIcon_e;
    private EquipItem rightIcon_a;
    private EquipItem rightIcon_b;
    private EquipItem rightIcon_c;
    private EquipItem rightIcon_d;
    private EquipItem rightIcon_e;
    private UISprite armes_a;
    private UISprite armes_b;
    private UISprite armes_c;
    private UISprite addSp;
    private SkillGroupItem Item_a;
    private SkillGroupItem Item_b;
    private SkillGroupItem Item_c;
    private UIButton ReNameButton;
    private UIButton ShowSkillUIButton;
    private UIButton ShowSkillUIButton2;
    private UIButton PropertyUIButton;
    private UIButton PropertyUIButton2;
    private UIButton ArmesUIButton;
    private UIButton ArmesUIButton2;
    private GameObject HeroReNameUI;
    private GameObject HeroChangeEquip;
    private UIPanel EffGroup;
    private GameObject modelCollider;
    private GameObject model_bgx;
    private GameObject ShanGuang_Fx;
    /// <summary>
    /// Resources folder prefix; Creat3Dmodle appends modleStr to it to load the hero model.
    /// </summary>
    private string Path = "Hero/";

    /// <summary>
    /// Name of the asset requested from the "ui.ab" bundle when the page opens.
    /// </summary>
    private readonly string UIAssetName = "HeroParticularInfoUI";
    /// <summary>
    /// Slot opened last by a click; stays null until a slot is clicked, and UpEquipState refuses to
    /// act while it is null.
    /// </summary>
    private EquipItem CurrentEquip;
    /// <summary>
    /// Model name read from the hero_avatar row; if no row is found it keeps its previous value.
    /// </summary>
    private string modleStr = string.Empty;
    private UILabel lbl_Title;
    private UILabel BottomLeft;
    private UILabel BottomCenter;
    private UILabel BottomRight;
    private UILabel BottomLeft2;
    private UILabel BottomCenter2;
    private UILabel BottomRight2;
    /// <summary>
    /// IconLock children of the two fifth slots, shown while their unlock thresholds are not met.
    /// </summary>
    private UnityEngine.Transform leftLock;
    private UnityEngine.Transform rightLock;
    /// <summary>
    /// Set when fillContent hid the page in bar, so Btn_CloseUIPanel shows that page again exactly
    /// once.
    /// </summary>
    private bool _hasHideBar = false;
    private EUIPage bar;
    /// <summary>
    /// Set when the alliance city page was open and hidden on entry, so closing shows it again.
    /// </summary>
    private bool fromAllianceCity;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        // Asks for the page prefab by name; onLoadRes is the callback that receives the loaded
        // objects.
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new[] { UIAssetName });
    }

    protected override void onLoadRes(List<GameObject> gos)
    {
        base.onLoadRes(gos);
    }

    protected override void addEventListener()
    {
        base.addEventListener();

        // Every handler added here is removed in removeEventListener; keep the two lists in step,
        // or a handler stays attached to the static events after the page goes away.
        EventSysteam.NotifyHeroEquipShow += NotifyHeroEquipShowFunc;
        EventSysteam.CloseHeroReNameUI += CloseHeroReNameUIFunc;
        EventSysteam.NotifySecondUI += SetSecondUIPos;

        EventSysteam.Hero_Rename += Hero_RenameFunc;
        EventSysteam.UpdateHeroEXP += UpdateHeroEXPFunc;
        EventSysteam.OnGetHeroEquipList += OnGetHeroEquipListFunc;
        EventMgr.Instance.AddEventListener<EquipChangeData>(ECoreEventType.EquipChange, UpEquipState);
        EventMgr.Instance.AddEventListener<bool>(ECoreEventType.EquipChangedInHeroIfon, OnEquipChanged);
    }

    public override void ClickReturnBack()
    {
        // A sub-panel is visible exactly when SetSecondUIPos has put it at the local origin, so
        // Back closes the change-equipment panel first, then the rename panel, and only then the
        // page. Invoking the panel button's own onClick runs the same path as a tap.
        if (HeroChangeEquip.transform.localPosition == Vector3.zero)
        {
            var btn = HeroChangeEquip.GetComponent<HeroChangeEquip>().BackButton;
            UIEventListener.Get(btn.gameObject).onClick(btn.gameObject);
        }
        else if (HeroReNameUI.transform.localPosition == Vector3.zero)
        {
            var btn = HeroReNameUI.GetComponent<HeroReName>().CloseButton;
            UIEventListener.Get(btn.gameObject).onClick(btn.gameObject);
        }
        else
        {
            EventDelegate.Execute(Btn_return.onClick);
        }
    }

    protected override void fillContent()
    {
        // The alliance city page is hidden rather than closed, so Btn_CloseUIPanel can show it
        // again.
        if (UIMgr.Instance.GetPage(EUIPage.UI_AllianceCity) != null)
        {
            fromAllianceCity = true;
            UIMgr.Instance.Hide(EUIPage.UI_AllianceCity);
        }

        // Same pattern for the hero post page: hide it while this page is up and remember to show
        // it on close.
        bar = EUIPage.UI_UIHeroPostSet;
        if (UIMgr.Instance.GetPage(bar) != null)
        {
            _hasHideBar = true;
            UIMgr.Instance.Hide(bar);
        }
        // InitPage must run first because every later step uses the fields it binds.
        // SetEquipIconToNull draws empty slots before the equipment data arrives. Hiding the two
        // sub-panels also reactivates the model and effects. UpdateColloder runs last, after the
        // model exists.
        InitPage();
        ShowInfo();
        SetEquipIconToNull();
        Creat3Dmodle();
        SetSecondUIPos(HeroReNameUI, false);
        SetSecondUIPos(HeroChangeEquip, false);
        HeroEXProBarShow();
        ShowBottomSkillIcon();
        UpdateColloder();
    }

    private void UpdateColloder()
    {
        // Turning both objects off and back on makes Unity call OnDisable and then OnEnable on
        // their components once more.
        model_bgx.SetActive(false);
        modelCollider.SetActive(false);
        model_bgx.SetActive(true);
        modelCollider.SetActive(true);
    }

    private void NotifyHeroEquipShowFunc(uint heroid)
    {
        // Ignores replies for any hero other than the one on screen and logs both IDs.
        if (heroid == HeroMgr.Instance.CurrentHeroID)
        {
            if (HeroMgr.Instance.EquipmentGroupInHeroBody.ContainsKey(heroid))
            {
                // ShowAvataEquip clears all ten slots and redraws them from the hero's current
                // equipment list.
                ShowAvataEquip(HeroMgr.Instance.EquipmentGroupInHeroBody[heroid]);
                // If a slot was opened earlier, raises the part event again for it so listeners
                // receive its redrawn data.
                if (CurrentEquip)
                {
                    EventSysteam.RaiseHeroEquipPart(CurrentEquip);
                }
            }
            else
            {
                Debug.LogError("No Find this ID In HeroMgr_EquipmentGroupInHeroBody!  ID=" + heroid);
            }
        }
        else
        {
            Debug.LogError("(返回时收到的ID)Notify_heroID=" + heroid + "  (请求时发出的ID)HeroMgr_CurrentHeroID+" + HeroMgr.Instance.CurrentHeroID);
        }
    }

    public void SetSecondUIPos(GameObject SecondUI, bool IsShow)
    {
        // Showing hides the model and effect panel so they do not overlap the sub-panel, then
        // places the panel at the origin.
        if (IsShow)
        {
            SetModelShow(false);
            SecondUI.gameObject.transform.localPosition = Vector3.zero;
        }
        else
        {
            SetModelShow(true);
            // Hiding moves the panel far along y instead of deactivating it. ClickReturnBack tests
            // for an exact zero position, so only the origin counts as shown.
            SecondUI.gameObject.transform.localPosition = new Vector3(0f, 100000000000f);
        }
    }

    protected override void handleLanguage()
    {
    }

    protected override void removeEventListener()
    {
        EventSysteam.NotifyHeroEquipShow -= NotifyHeroEquipShowFunc;
        EventSysteam.CloseHeroReNameUI -= CloseHeroReNameUIFunc;
        EventSysteam.NotifySecondUI -= SetSecondUIPos;

        EventSysteam.Hero_Rename -= Hero_RenameFunc;
        EventSysteam.UpdateHeroEXP -= UpdateHeroEXPFunc;
        EventSysteam.OnGetHeroEquipList -= OnGetHeroEquipListFunc;
        EventMgr.Instance.RemoveEventListener<EquipChangeData>(ECoreEventType.EquipChange, UpEquipState);
        EventMgr.Instance.RemoveEventListener<bool>(ECoreEventType.EquipChangedInHeroIfon, OnEquipChanged);
    }

    protected override void afterFillContent()
    {
    }

    /// <summary>
    /// The bool payload is not used; the current hero's equipment is redrawn from HeroMgr.
    /// </summary>
    void OnEquipChanged(CoreEvent<bool> arg)
    {
        NotifyHeroEquipShowFunc(HeroMgr.Instance.CurrentHeroID);
    }

    public override void Dispose()
    {
        // Drops the references to scene objects before the base class disposes the page.
        EffGroup = null;
        HeroChangeEquip = null;
        HeroReNameUI = null;
        Btn_return = null;
        modelParent = null;
        m_ProgressBar = null;
        progressbaeLable = null;
        LvLable = null;
        addButton = null;
        BeginnerButton = null;
        heroName = null;
        leftIcon_a = null;
        leftIcon_b = null;
        leftIcon_c = null;
        leftIcon_d = null;
        leftIcon_e = null;
        rightIcon_a = null;
        rightIcon_b = null;
        rightIcon_c = null;
        rightIcon_d = null;
        rightIcon_e = null;
        armes_a = null;
        armes_b = null;
        armes_c = null;
        addSp = null;
        Item_a = null;
        Item_b = null;
        Item_c = null;
        ReNameButton = null;
        ShowSkillUIButton = null;
        PropertyUIButton = null;
        ArmesUIButton = null;
        modelCollider = null;
        model_bgx = null;
        ShanGuang_Fx = null;
        base.Dispose();
    }

    /// <summary>
    /// Raised when the rename panel closes; moves it off-screen and turns the model and effects
    /// back on.
    /// </summary>
    private void CloseHeroReNameUIFunc()
    {
        SetSecondUIPos(HeroReNameUI, false);
        modelParent.gameObject.SetActive(true);
        EffGroup.gameObject.SetActive(true);
    }

    /// <summary>
    /// Turns the hero model and the effect panel on or off together.
    /// </summary>
    public void SetModelShow(bool isshow)
    {
        modelParent.gameObject.SetActive(isshow);
        EffGroup.gameObject.SetActive(isshow);
    }

    private void ShowInfo()
    {
        // Sets the name label from the name HeroMgr holds for the current hero.
        heroName.text = HeroMgr.Instance.CurrentHeroName;
    }

    private void InitPage()
    {
        // Looks up every widget by its path under the page root, so the paths must match the
        // prefab hierarchy.
        modelCollider = (getChild("modelCollider")).gameObject;
        model_bgx = (getChild("model_bgx")).gameObject;
        modelParent = getChild("modelParent");
        Btn_return = getElement<UIButton>("Top_bg/Btn_Return");
        m_ProgressBar = getElement<UISlider>("TopInfo/ProgressGroup/UISlider");
        progressbaeLable = getElement<UILabel>("TopInfo/ProgressGroup/UISlider/Label");
        LvLable = getElement<UILabel>("TopInfo/ProgressGroup/LvGroup/Label");
        addButton = getElement<UIButton>("TopInfo/ProgressGroup/AddButton");
        BeginnerButton = getElement<UIButton>("TopInfo/ProgressGroup/BeginnerButton");
        heroName = getElement<UILabel>("TopInfo/HeroNameShow/NameLabel");
        ShanGuang_Fx = (getChild("TopInfo/ProgressGroup/AddButton/Background/Fxs")).gameObject;
        ShanGuang_Fx.SetActive(false);
        leftIcon_a = getElement<EquipItem>("Left_ItemIcon/IconItem_left_a");
        leftIcon_b = getElement<EquipItem>("Left_ItemIcon/IconItem_left_b");
        leftIcon_c = getElement<EquipItem>("Left_ItemIcon/IconItem_left_c");
        leftIcon_d = getElement<EquipItem>("Left_ItemIcon/IconItem_left_d");
        leftIcon_e = getElement<EquipItem>("Left_ItemIcon/IconItem_left_e");
        rightIcon_a = getElement<EquipItem>("Right_ItemIcon/IconItem_Right_a");
        rightIcon_b = getElement<EquipItem>("Right_ItemIcon/IconItem_Right_b");
        rightIcon_c = getElement<EquipItem>("Right_ItemIcon/IconItem_Right_c");
        rightIcon_d = getElement<EquipItem>("Right_ItemIcon/IconItem_Right_d");
        rightIcon_e = getElement<EquipItem>("Right_ItemIcon/IconItem_Right_e");
        // Left column holds head, clothes, pants and two accessory slots; right column holds
        // weapon, glove, shoes and two ring slots. Each fifth slot shares the type of the fourth
        // but has its own EquipPos, and that position is what ShowAvataEquip matches on.
        leftIcon_a.type = HeroMgr.ItemEquipmentType.head;
        leftIcon_a.Pos = EquipPos.EquipPos_header;

        leftIcon_b.type = HeroMgr.ItemEquipmentType.clothes;
        leftIcon_b.Pos = EquipPos.EquipPos_plastron;

        leftIcon_c.type = HeroMgr.ItemEquipmentType.pants;
        leftIcon_c.Pos = EquipPos.EquipPos_leg;

        leftIcon_d.type = HeroMgr.ItemEquipmentType.accessories;
        leftIcon_d.Pos = EquipPos.quipPos_accessory;

        leftIcon_e.type = HeroMgr.ItemEquipmentType.accessories;
        leftIcon_e.Pos = EquipPos.EquipPos_accessory2;


        rightIcon_a.type = HeroMgr.ItemEquipmentType.weapon;
        rightIcon_a.Pos = EquipPos.EquipPos_Weapon;

        rightIcon_b.type = HeroMgr.ItemEquipmentType.glove;
        rightIcon_b.Pos = EquipPos.EquipPos_hand;

        rightIcon_c.type = HeroMgr.ItemEquipmentType.shoes;
        rightIcon_c.Pos = EquipPos.EquipPos_foot;

        rightIcon_d.type = HeroMgr.ItemEquipmentType.ring;
        rightIcon_d.Pos = EquipPos.EquipPos_finger;

        rightIcon_e.type = HeroMgr.ItemEquipmentType.ring;
        rightIcon_e.Pos = EquipPos.EquipPos_finger2;

        // Lock icons of the two fifth slots; SetEquipIconToNull toggles them from the player level
        // and town hall thresholds.
        leftLock = getChild (leftIcon_e.transform, "IconLock");
        rightLock = getChild(rightIcon_e.transform, "IconLock");

        armes_a = getElement<UISprite>("ArmesGroup/armes_a/arme_bg");
        armes_b = getElement<UISprite>("ArmesGroup/armes_b/arme_bg");
        armes_c = getElement<UISprite>("ArmesGroup/armes_c/arme_bg");
        addSp = getElement<UISprite>("ArmesGroup/addButton/arme_bg");

        Item_a = getElement<SkillGroupItem>("BottomSkillGroup/SkillGroup_a");
        Item_b = getElement<SkillGroupItem>("BottomSkillGroup/SkillGroup_b");
        Item_c = getElement<SkillGroupItem>("BottomSkillGroup/SkillGroup_c");
        ShowSkillUIButton = getElement<UIButton>("Bottom_button/ShowSkillUIButton");
        PropertyUIButton = getElement<UIButton>("Bottom_button/PropertyUIButton");
        ArmesUIButton = getElement<UIButton>("Bottom_button/ArmesUIButton");

        ShowSkillUIButton2 = getElement<UIButton>("Prison/Bottom_button/ShowSkillUIButton");
        PropertyUIButton2 = getElement<UIButton>("Prison/Bottom_button/PropertyUIButton");
        ArmesUIButton2 = getElement<UIButton>("Prison/Bottom_button/ArmesUIButton");

        ReNameButton = getElement<UIButton>("TopInfo/HeroNameShow");
        HeroReNameUI = (getChild("SecondUI_HeroReNameUI")).gameObject;
        HeroChangeEquip = getElement<HeroChangeEquip>("SecondUI_HeroChangeEquip").gameObject;
        EffGroup = getElement<UIPanel>("FX_HeroShow");

        EffGroup.gameObject.transform.SetMaterialRenderQueue(4500);

        // Handlers are given as method names in strings, so renaming one of the methods below
        // means changing its string here too.
        setButtonClickEvent(Btn_return, this, "Btn_CloseUIPanel");
        setButtonClickEvent(addButton, this, "addButtonFunc");
        setButtonClickEvent(BeginnerButton, this, "BeginnerButtonFunc");
        // The arms button stays disabled, and its handler ArmesUIButtonFunc does nothing.
        ArmesUIButton.isEnabled = false;
        setButtonClickEvent(ReNameButton, this, "ReNameButtonFunc");


        // Eight slots open the change-equipment panel directly; the two fifth slots go through
        // handlers that check an unlock threshold first.
        UIEventListener.Get(leftIcon_a.gameObject).onClick = ClickEquip;
        UIEventListener.Get(leftIcon_b.gameObject).onClick = ClickEquip;
        UIEventListener.Get(leftIcon_c.gameObject).onClick = ClickEquip;
        UIEventListener.Get(leftIcon_d.gameObject).onClick = ClickEquip;
        UIEventListener. Get(leftIcon_e.gameObject).onClick = leftIcon_e_Func;
        UIEventListener.Get(rightIcon_a.gameObject).onClick = ClickEquip;
        UIEventListener.Get(rightIcon_b.gameObject).onClick = ClickEquip;
        UIEventListener.Get(rightIcon_c.gameObject).onClick = ClickEquip;
        UIEventListener.Get(rightIcon_d.gameObject).onClick = ClickEquip;
        UIEventListener.Get(rightIcon_e.gameObject).onClick = rightIcon_e_Func;

        lbl_Title = getElement<UILabel>("Top_bg/Bg/lbl_Title");
        BottomLeft = getElement<UILabel>("Bottom_button/ArmesUIButton/Label");
        BottomCenter = getElement<UILabel>("Bottom_button/PropertyUIButton/Label");
        BottomRight = getElement<UILabel>("Bottom_button/ShowSkillUIButton/Label");
        BottomLeft2 = getElement<UILabel>("Prison/Bottom_button/ArmesUIButton/Label");
        BottomCenter2 = getElement<UILabel>("Prison/Bottom_button/PropertyUIButton/Label");
        BottomRight2 = getElement<UILabel>("Prison/Bottom_button/ShowSkillUIButton/Label");
        lbl_Title.text = I18N.T("hero_13");
        // Hero states 3 and 7 switch the page to the prison buttons under "Prison/", which get
        // their own labels and handlers; every other state uses the normal bottom buttons.
        if (HeroMgr.Instance.CurrentHeroInfo.heroState == 3
            || HeroMgr.Instance.CurrentHeroInfo.heroState == 7)
        {
            var slider = getElement<UISlider>("Prison/Bottom_button/Bottom_bg/ProgressBarItem");
            var lbl= getElement<UILabel>("Prison/Bottom_button/Bottom_bg/ProgressBarItem/lbl_time");
            BottomLeft2.text = I18N.T("prison_9");
            BottomCenter2.text = I18N.T("prison_11");
            BottomRight2.text = I18N.T("prison_10");
            setButtonClickEvent(ShowSkillUIButton2, this, "RescueFunc");
            setButtonClickEvent(PropertyUIButton2, this, "WantedFunc");
            // The wanted button gets a handler but is disabled right away.
            setButtonDisable(PropertyUIButton2);
            setButtonClickEvent(ArmesUIButton2, this, "ContactHunterFunc");
            ArmesUIButton2.isEnabled = true;
            // CurrentExtend is parsed as JSON; the countdown starts only when it has a
            // prison_left_time field.
            var json = JsonMapper.ToObject(HeroMgr.Instance.CurrentExtend);
            if (json.Contains("prison_left_time"))
            {
                // Appending string.Empty turns the JSON value into text so int.Parse can read it.
                var left = int.Parse(json["prison_left_time"] + string.Empty);
                // State 3 uses the "prison_8" text key for the countdown label and state 7 uses
                // "prison_7".
                var txtKey = HeroMgr.Instance.CurrentHeroInfo.heroState == 3 ? "prison_8" : "prison_7";
                // Each run draws the current value and then decrements it, and returning false
                // stops the timer. With left = 2 the label shows 2, 1 and then 0, and the run that
                // shows 0 returns false.
                TimerMgr.Instance.AddTimer(() =>
                {
                    // The timer ends once the page is closed and its label destroyed.
                    if (lbl == null)
                    {
                        return false;
                    }
                    // Multiplying by 1.0f forces float division. For example, left = 30 with a
                    // TotalTime of 120 gives a bar value of 0.25.
                    slider.value = left*1.0f/UIPrisonMsg.TotalTime;
                    lbl.text = I18N.T(txtKey) + ":" + UIUsefulTool.FormatTimeStr(left);
                    if (left <= 0)
                    {
                        return false;
                    }
                    left--;
                    return true;
                }, 0, 1, 0);
            }
        }
        else
        {
            BottomLeft.text = I18N.T("hero_23");
            BottomCenter.text = I18N.T("hero_24");
            BottomRight.text = I18N.T("hero_11");
            setButtonClickEvent(ShowSkillUIButton, this, "ShowSkillUIButtonFunc");
            setButtonClickEvent(PropertyUIButton, this, "PropertyUIButtonFunc");
            setButtonClickEvent(ArmesUIButton, this, "ArmesUIButtonFunc");
        }
    }

    private void ClickEquip(GameObject ob)
    {
        // CurrentEquip is recorded here and in the fifth-slot handlers, so UpEquipState and
        // NotifyHeroEquipShowFunc act on the slot that was opened last.
        CurrentEquip = ob.GetComponent<EquipItem>();
        // Tells listeners which slot was chosen before the change-equipment panel is shown.
        EventSysteam.RaiseHeroEquipPart(ob.GetComponent<EquipItem>());
        // Moves the change-equipment panel to the origin, which also hides the model and effects.
        SetSecondUIPos(HeroChangeEquip, true);
    }

    /// <summary>
    /// The left fifth slot opens only when the player level is at least EquipLeftLimit. Otherwise
    /// the page shows a notice with that limit filled in and returns without changing CurrentEquip.
    /// </summary>
    private void leftIcon_e_Func(GameObject ob)
    {
        Log.D("当前玩家等级{0}", DataMgr.Instance.UserData.Level);
        if (DataMgr.Instance.UserData.Level < DataMgr.Instance.EquipLeftLimit)
        {
            UIMgr.Instance.AddMainUINotify(string.Format( I18N.T("equip_info_2"), DataMgr.Instance.EquipLeftLimit));
            return;
        }
        CurrentEquip = ob.GetComponent<EquipItem>();
        EventSysteam.RaiseHeroEquipPart(ob.GetComponent<EquipItem>());
        SetSecondUIPos(HeroChangeEquip, true);
    }

    private void rightIcon_e_Func(GameObject ob)
    {
        // Collects the town hall buildings of the current castle and keeps the highest level. If
        // the list is empty, lv stays 0.
        var builds = DataMgr.Instance.GetCityBuildListByType(DataMgr.Instance.GetCastleInfoByGuid(DataMgr.CCastleGuid).GUID,
            BuildingType.btype_townhall);
        var lv = 0;
        // For example, town halls at levels 3 and 5 give lv = 5, which is then compared with
        // EquipRightLimit.
        for (int i = 0, count = builds.Count; i < count; i++)
        {
            if (builds[i].BuildLv > lv)
            {
                lv = builds[i].BuildLv;        
            }
        }
        Log.D("当前市政厅等级{0}", lv);
        // Below the limit, a notice shows the required level and the slot is not opened.
        if (lv < DataMgr.Instance.EquipRightLimit)
        {
            UIMgr.Instance.AddMainUINotify(string.Format(I18N.T("equip_info_3"), DataMgr.Instance.EquipRightLimit));
            return;
        }
        CurrentEquip = ob.GetComponent<EquipItem>();
        EventSysteam.RaiseHeroEquipPart(ob.GetComponent<EquipItem>());
        SetSecondUIPos(HeroChangeEquip, true);
    }

    /// <summary>
    /// Closes this page and then restores whatever it hid or came from: the hero post page if
    /// fillContent hid it, the alliance city if it was open, and either the change-common and
    /// march-prepare pages when the change-common page still exists, or the hero list otherwise.
    /// </summary>
    public void Btn_CloseUIPanel()
    {
        Close();
        if (_hasHideBar)
        {
            _hasHideBar = false;
            UIMgr.Instance.Show(bar);
        }
        if (UIMgr.Instance.GetPage(EUIPage.UI_HeroChangeCommon) == null)
        {
            UIMgr.Instance.Open(EUIPage.UI_HeroList);
        }
        else
        {
            UIMgr.Instance.Show(EUIPage.UI_marchPrepare);
            UIMgr.Instance.Show(EUIPage.UI_HeroChangeCommon);
        }
        if (fromAllianceCity)
        {
            UIMgr.Instance.Show(EUIPage.UI_AllianceCity);
        }
    }

    /// <summary>
    /// Closes this page and opens the experience item page; HeroEXProBarShow disables this button
    /// at the level cap.
    /// </summary>
    public void addButtonFunc()
    {
        UIMgr.Instance.Close(EUIPage.UI_HeroParticularInfo);
        UIMgr.Instance.Open(EUIPage.UI_HeroExpItem);
    }

    public void BeginnerButtonFunc()
    {
    }

    public void ShowSkillUIButtonFunc()
    {
        // The flag is set before the skill page opens, so that page can read it when it opens.
        HeroMgr.Instance.isParticularComeInSkillUI = true;
        UIMgr.Instance.Close(EUIPage.UI_HeroParticularInfo);
        UIMgr.Instance.Open(EUIPage.UI_HeroSkill);
    }

    /// <summary>
    /// Closes this page and opens the property page.
    /// </summary>
    public void PropertyUIButtonFunc()
    {
        Close();
        UIMgr.Instance.Open(EUIPage.UI_HeroProperty);
    }

    public void ArmesUIButtonFunc()
    {
    }

    /// <summary>
    /// Hides this page and sends a prison message built from prison_id and prison_name in
    /// CurrentExtend, passing this page's ID along. When prison_id is missing, nothing is sent.
    /// </summary>
    private void ContactHunterFunc()
    {
        UIMgr.Instance.Hide(EUIPage.UI_HeroParticularInfo);
        var json = JsonMapper.ToObject(HeroMgr.Instance.CurrentExtend);
        if (json.Contains("prison_id"))
        {
            UIPrisonMsg.SendEmail(uint.Parse(json["prison_id"] + string.Empty), json["prison_name"] + string.Empty, string.Empty, 2,
                EUIPage.UI_HeroParticularInfo);
        }
    }

    private void WantedFunc()
    {
    }

    /// <summary>
    /// Reads the prison coordinates from CurrentExtend and starts a rescue there. Only prison_x is
    /// checked before both fields are read.
    /// </summary>
    private void RescueFunc()
    {
        var json = JsonMapper.ToObject(HeroMgr.Instance.CurrentExtend);
        if (json.Contains("prison_x"))
        {
            var x = int.Parse(json["prison_x"].ToString());
            var y = int.Parse(json["prison_y"].ToString());
            UIPrisonMsg.Rescue(x,y);
        }
    }

    /// <summary>
    /// Clears the input, fills the rename panel with the current hero's face, name and level, and
    /// shows it. The model and effects are turned off along with the move.
    /// </summary>
    public void ReNameButtonFunc()
    {
        var script = HeroReNameUI.GetComponent<HeroReName>();
        script.m_Input.value = string.Empty;
        script.SetHeroUIShow(HeroMgr.Instance.CurrentHeroInfo.heroFace, HeroMgr.Instance.CurrentHeroInfo.heroName,
            HeroMgr.Instance.CurrentHeroInfo.heroLevel.ToString());
        SetSecondUIPos(HeroReNameUI, true);
        modelParent.gameObject.SetActive(false);
        EffGroup.gameObject.SetActive(false);
    }

    /// <summary>
    /// Writes the name and level labels and sets the progress bar from exp and a fixed divisor.
    /// </summary>
    private void SetHeroNameAndLv(string hName, uint lv, ulong exp)
    {
        heroName.text = hName;
        var upgrade_exp = 10000000ul;
        var ratio = (float) (exp/upgrade_exp);
        m_ProgressBar.value = ratio;
        LvLable.text = lv.ToString();
    }

    /// <summary>
    /// Writes arms sprite names from the given list into the three arms slots. With fewer than
    /// three entries, only that many slots are filled and the add sprite is hidden; for example,
    /// two entries fill armes_a and armes_b. With three or more, all three slots are filled and the
    /// add sprite is shown.
    /// </summary>
    private void ShowArmesIcon(List<Hero.armesStruct> m_armesGroup)
    {
        ArmesGroup.Add(armes_a);
        ArmesGroup.Add(armes_b);
        ArmesGroup.Add(armes_c);
        if (m_armesGroup.Count < ArmesGroup.Count)
        {
            for (var i = 0; i < m_armesGroup.Count; i++)
            {
                ArmesGroup[i].spriteName = HeroMgr.Instance.GetArmesResByID(m_armesGroup[i].armesID);
            }
            addSp.gameObject.SetActive(false);
        }
        else
        {
            for (var i = 0; i < ArmesGroup.Count; i++)
            {
                ArmesGroup[i].spriteName = HeroMgr.Instance.GetArmesResByID(m_armesGroup[i].armesID);
            }
            addSp.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Maps an equipment quality to the slot frame sprite name through Utils.GetEquipQ.
    /// </summary>
    private string GetQualityBG(uint quality)
    {
        return Utils.GetEquipQ(quality);
    }

    /// <summary>
    /// Puts all ten slots back to the empty look: icon hidden, placeholder frame, press overlay
    /// hidden, not equipped, item ID 0, lock icons updated and upgrade spots hidden. ShowAvataEquip
    /// calls it before drawing, so slots the new list does not mention stay empty.
    /// </summary>
    private void SetEquipIconToNull()
    {
        leftIcon_a.m_Icon.gameObject.SetActive(false);
        leftIcon_b.m_Icon.gameObject.SetActive(false);
        leftIcon_c.m_Icon.gameObject.SetActive(false);
        leftIcon_d.m_Icon.gameObject.SetActive(false);
        leftIcon_e.m_Icon.gameObject.SetActive(false);
        rightIcon_a.m_Icon.gameObject.SetActive(false);
        rightIcon_b.m_Icon.gameObject.SetActive(false);
        rightIcon_c.m_Icon.gameObject.SetActive(false);
        rightIcon_d.m_Icon.gameObject.SetActive(false);
        rightIcon_e.m_Icon.gameObject.SetActive(false);

        leftIcon_a.m_Side.spriteName = "YingXiong_Icon_TouKui";
        leftIcon_b.m_Side.spriteName = "YingXiong_Icon_YiFu";
        leftIcon_c.m_Side.spriteName = "YingXiong_Icon_KuZi";
        leftIcon_d.m_Side.spriteName = "YingXiong_Icon_ShiPin";
        leftIcon_e.m_Side.spriteName = "YingXiong_Icon_ShiPin";
        rightIcon_a.m_Side.spriteName = "YingXiong_Icon_WuQi";
        rightIcon_b.m_Side.spriteName = "YingXiong_Icon_ShouTao";
        rightIcon_c.m_Side.spriteName = "YingXiong_Icon_Xie";
        rightIcon_d.m_Side.spriteName = "YingXiong_Icon_JieZhi";
        rightIcon_e.m_Side.spriteName = "YingXiong_Icon_JieZhi";

        leftIcon_a.OnPress.gameObject.SetActive(false);
        leftIcon_b.OnPress.gameObject.SetActive(false);
        leftIcon_c.OnPress.gameObject.SetActive(false);
        leftIcon_d.OnPress.gameObject.SetActive(false);
        leftIcon_e.OnPress.gameObject.SetActive(false);
        rightIcon_a.OnPress.gameObject.SetActive(false);
        rightIcon_b.OnPress.gameObject.SetActive(false);
        rightIcon_c.OnPress.gameObject.SetActive(false);
        rightIcon_d.OnPress.gameObject.SetActive(false);
        rightIcon_e.OnPress.gameObject.SetActive(false);

        // IsEquipInAvata must be 0 before OnGetHeroEquipListFunc runs, because the add marker is
        // shown only on slots marked as empty.
        leftIcon_a.IsEquipInAvata = 0;
        leftIcon_b.IsEquipInAvata = 0;
        leftIcon_c.IsEquipInAvata = 0;
        leftIcon_d.IsEquipInAvata = 0;
        leftIcon_e.IsEquipInAvata = 0;
        rightIcon_a.IsEquipInAvata = 0;
        rightIcon_b.IsEquipInAvata = 0;
        rightIcon_c.IsEquipInAvata = 0;
        rightIcon_d.IsEquipInAvata = 0;
        rightIcon_e.IsEquipInAvata = 0;
        OnGetHeroEquipListFunc();
        leftIcon_a.m_ItemId = 0;
        leftIcon_b.m_ItemId = 0;
        leftIcon_c.m_ItemId = 0;
        leftIcon_d.m_ItemId = 0;
        leftIcon_e.m_ItemId = 0;
        rightIcon_a.m_ItemId = 0;
        rightIcon_b.m_ItemId = 0;
        rightIcon_c.m_ItemId = 0;
        rightIcon_d.m_ItemId = 0;
        rightIcon_e.m_ItemId = 0;
        
        // The left lock follows the player level and the right lock follows the highest town hall
        // level from GetHighestLvBuild; the fifth-slot click handlers test the same thresholds.
        leftLock.gameObject.SetActive(DataMgr.Instance.UserData.Level < DataMgr.Instance.EquipLeftLimit);
        rightLock.gameObject.SetActive(DataMgr.Instance.GetHighestLvBuild(BuildingType.btype_townhall).BuildLv < DataMgr.Instance.EquipRightLimit);

        leftIcon_a.m_Spot.gameObject.SetActive(false);
        leftIcon_b.m_Spot.gameObject.SetActive(false);
        leftIcon_c.m_Spot.gameObject.SetActive(false);
        leftIcon_d.m_Spot.gameObject.SetActive(false);
        leftIcon_e.m_Spot.gameObject.SetActive(false);

        rightIcon_a.m_Spot.gameObject.SetActive(false);
        rightIcon_b.m_Spot.gameObject.SetActive(false);
        rightIcon_c.m_Spot.gameObject.SetActive(false);
        rightIcon_d.m_Spot.gameObject.SetActive(false);
        rightIcon_e.m_Spot.gameObject.SetActive(false);
    }

    /// <summary>
    /// Records the worn item ID and decides whether the slot shows its upgrade spot. The worn
    /// item's equip_level comes from the item_equipment table, and an ID missing from that table is
    /// logged and leaves the level at 0. Because the test needs a level above 0, a missing ID never
    /// shows the spot.
    /// </summary>
    private void ShowSpot(EquipItem eItem, uint itemId)
    {
        eItem.m_ItemId = itemId;
        var itemDres = ItemMgr.Instance.GetEquipListByEuipType((uint) eItem.type);
        var count = itemDres.Count;
        var table = ConfigMgr.Instance.getTable("item_equipment");
        var level = 0;
        if (table.ContainsKey(itemId.ToString()))
        {
            level = int.Parse(table[itemId.ToString()]["equip_level"]);
        }
        else
        {
            Log.ETag("cfg", "item_equipment表中不包含{0}", itemId);
        }
        // Goes through other equipment IDs of the slot's type from ItemMgr and skips the worn ID
        // itself. The first one whose level is above the worn level and at most the hero level
        // decides the spot and stops the loop. For example, worn level 10, candidate level 20 and
        // hero level 25 qualify; with hero level 15 that candidate is skipped.
        if (count > 0)
        {
			var Equip = ItemMgr.Instance.RejectDressEquip();
            for (var i = 0; i < count; i++)
            {
                if (itemDres[i] == itemId)
                {
                    continue;
                }
                var dic = table[itemDres[i].ToString()];
                var tLv = int.Parse(dic["equip_level"]);
                if (level < tLv && level > 0 && HeroMgr.Instance.CurrentHeroInfo.heroLevel >= tLv)
                {
                    eItem.m_Spot.gameObject.SetActive(ItemMgr.Instance.IsHasEquipByEuipType(eItem, Equip));
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Clears every slot and then fills one slot for each entry, matched by its pos. If two entries
    /// share a pos, the later one overwrites the earlier. An unknown pos is only logged, and an
    /// empty list leaves all slots empty.
    /// </summary>
    private void ShowAvataEquip(List<EquipData> ItemEquipmentGroup)
    {
        SetEquipIconToNull();
        if (ItemEquipmentGroup.Count > 0)
        {
            foreach (var equips in ItemEquipmentGroup)
            {
                // Every branch below follows the same steps for its own slot: quality frame, icon
                // sprite, instance and item IDs, main and sub properties, equipped flag set to 1,
                // add marker hidden, then ShowSpot.
                if (equips.pos == (uint) EquipPos.EquipPos_header)
                {
                    leftIcon_a.m_Side.spriteName = GetQualityBG(equips.equip.quality);
                    leftIcon_a.m_Icon.gameObject.SetActive(true);
                    var itemID = equips.equip.item_id;
                    leftIcon_a.m_Icon.spriteName = HeroMgr.Instance.GetItemEquipment(itemID);
                    leftIcon_a.EquipItemInstID = equips.equip.ins_id;
                    leftIcon_a.EquipItemID = itemID;
                    leftIcon_a.rechangeProData(equips.equip.main_property, equips.equip.sub_property);
                    leftIcon_a.IsEquipInAvata = 1;
                    leftIcon_a.m_AddTo.gameObject.SetActive(false);
                    ShowSpot(leftIcon_a, itemID);
                }
                else if (equips.pos == (uint) EquipPos.EquipPos_plastron)
                {
                    leftIcon_b.m_Side.spriteName = GetQualityBG(equips.equip.quality);
                    leftIcon_b.m_Icon.gameObject.SetActive(true);
                    var itemID = equips.equip.item_id;
                    leftIcon_b.m_Icon.spriteName = HeroMgr.Instance.GetItemEquipment(itemID);
                    leftIcon_b.EquipItemInstID = equips.equip.ins_id;
                    leftIcon_b.EquipItemID = itemID;
                    leftIcon_b.rechangeProData(equips.equip.main_property, equips.equip.sub_property);
                    leftIcon_b.IsEquipInAvata = 1;
                    leftIcon_b.m_AddTo.gameObject.SetActive(false);
                    ShowSpot(leftIcon_b, itemID);
                }
                else if (equips.pos == (uint) EquipPos.EquipPos_leg)
                {
                    leftIcon_c.m_Side.spriteName = GetQualityBG(equips.equip.quality);
                    leftIcon_c.m_Icon.gameObject.SetActive(true);
                    var itemID = equips.equip.item_id;
                    leftIcon_c.m_Icon.spriteName = HeroMgr.Instance.GetItemEquipment(itemID);
                    leftIcon_c.EquipItemInstID =equips.equip. ins_id;
                    leftIcon_c.EquipItemID = itemID;
                    leftIcon_c.rechangeProData(equips.equip.main_property, equips.equip.sub_property);
                    leftIcon_c.IsEquipInAvata = 1;
                    leftIcon_c.m_AddTo.gameObject.SetActive(false);
                    ShowSpot(leftIcon_c, itemID);
                }
                else if (equips.pos == (uint) EquipPos.quipPos_accessory)
                {
                    leftIcon_d.m_Side.spriteName = GetQualityBG(equips.equip.quality);
                    leftIcon_d.m_Icon.gameObject.SetActive(true);
                    var itemID = equips.equip.item_id;
                    leftIcon_d.m_Icon.spriteName = HeroMgr.Instance.GetItemEquipment(itemID);
                    leftIcon_d.EquipItemInstID = equips.equip.ins_id;
                    leftIcon_d.EquipItemID = itemID;
                    leftIcon_d.rechangeProData(equips.equip.main_property, equips.equip.sub_property);
                    leftIcon_d.IsEquipInAvata = 1;
                    leftIcon_d.m_AddTo.gameObject.SetActive(false);
                    ShowSpot(leftIcon_d, itemID);
                }
                else if (equips.pos == (uint) EquipPos.EquipPos_accessory2)
                {
                    leftIcon_e.m_Side.spriteName = GetQualityBG(equips.equip.quality);
                    leftIcon_e.m_Icon.gameObject.SetActive(true);
                    var itemID = equips.equip.item_id;
                    leftIcon_e.m_Icon.spriteName = HeroMgr.Instance.GetItemEquipment(itemID);
                    leftIcon_e.EquipItemInstID = equips.equip.ins_id;
                    leftIcon_e.EquipItemID = itemID;
                    leftIcon_e.rechangeProData(equips.equip.main_property, equips.equip.sub_property);
                    leftIcon_e.IsEquipInAvata = 1;
                    leftIcon_e.m_AddTo.gameObject.SetActive(false);
                    ShowSpot(leftIcon_e, itemID);
                }
                else if (equips.pos == (uint) EquipPos.EquipPos_Weapon)
                {
                    rightIcon_a.m_Side.spriteName = GetQualityBG(equips.equip.quality);
                    rightIcon_a.m_Icon.gameObject.SetActive(true);
                    var itemID = equips.equip.item_id;
                    rightIcon_a.m_Icon.spriteName = HeroMgr.Instance.GetItemEquipment(itemID);
                    rightIcon_a.EquipItemInstID = equips.equip.ins_id;
                    rightIcon_a.EquipItemID = itemID;
                    rightIcon_a.rechangeProData(equips.equip.main_property, equips.equip.sub_property);
                    rightIcon_a.IsEquipInAvata = 1;
                    rightIcon_a.m_AddTo.gameObject.SetActive(false);
                    ShowSpot(rightIcon_a, itemID);
                }
                else if (equips.pos == (uint) EquipPos.EquipPos_hand)
                {
                    rightIcon_b.m_Side.spriteName = GetQualityBG(equips.equip.quality);
                    rightIcon_b.m_Icon.gameObject.SetActive(true);
                    var itemID = equips.equip.item_id;
                    rightIcon_b.m_Icon.spriteName = HeroMgr.Instance.GetItemEquipment(itemID);
                    rightIcon_b.EquipItemInstID = equips.equip.ins_id;
                    rightIcon_b.EquipItemID = itemID;
                    rightIcon_b.rechangeProData(equips.equip.main_property, equips.equip.sub_property);
                    rightIcon_b.IsEquipInAvata = 1;
                    rightIcon_b.m_AddTo.gameObject.SetActive(false);
                    ShowSpot(rightIcon_b, itemID);
                }
                else if (equips.pos == (uint) EquipPos.EquipPos_foot)
                {
                    rightIcon_c.m_Side.spriteName = GetQualityBG(equips.equip.quality);
                    rightIcon_c.m_Icon.gameObject.SetActive(true);
                    var itemID = equips.equip.item_id;
                    rightIcon_c.m_Icon.spriteName = HeroMgr.Instance.GetItemEquipment(itemID);
                    rightIcon_c.EquipItemInstID = equips.equip.ins_id;
                    rightIcon_c.EquipItemID = itemID;
                    rightIcon_c.rechangeProData(equips.equip.main_property, equips.equip.sub_property);
                    rightIcon_c.IsEquipInAvata = 1;
                    rightIcon_c.m_AddTo.gameObject.SetActive(false);
                    ShowSpot(rightIcon_c, itemID);
                }
                else if (equips.pos == (uint) EquipPos.EquipPos_finger)
                {
                    rightIcon_d.m_Side.spriteName = GetQualityBG(equips.equip.quality);
                    rightIcon_d.m_Icon.gameObject.SetActive(true);
                    var itemID = equips.equip.item_id;
                    rightIcon_d.m_Icon.spriteName = HeroMgr.Instance.GetItemEquipment(itemID);
                    rightIcon_d.EquipItemInstID = equips.equip.ins_id;
                    rightIcon_d.EquipItemID = itemID;
                    rightIcon_d.rechangeProData(equips.equip.main_property, equips.equip.sub_property);
                    rightIcon_d.IsEquipInAvata = 1;
                    rightIcon_d.m_AddTo.gameObject.SetActive(false);
                    ShowSpot(rightIcon_d, itemID);
                }
                else if (equips.pos == (uint) EquipPos.EquipPos_finger2)
                {
                    rightIcon_e.m_Side.spriteName = GetQualityBG(equips.equip.quality);
                    rightIcon_e.m_Icon.gameObject.SetActive(true);
                    var itemID = equips.equip.item_id;
                    rightIcon_e.m_Icon.spriteName = HeroMgr.Instance.GetItemEquipment(itemID);
                    rightIcon_e.EquipItemInstID = equips.equip.ins_id;
                    rightIcon_e.EquipItemID = itemID;
                    rightIcon_e.rechangeProData(equips.equip.main_property, equips.equip.sub_property);
                    rightIcon_e.IsEquipInAvata = 1;
                    rightIcon_e.m_AddTo.gameObject.SetActive(false);
                    ShowSpot(rightIcon_e, itemID);
                }
                else
                {
                    Debug.Log("Other pos:" + equips.pos);
                }
            }
        }
    }

    /// <summary>
    /// Re-registers the three skill widgets under positions 1 to 3, then draws each skill the
    /// current hero has from the hero_skill table. A skill key outside 1 to 3 makes the dictionary
    /// indexer throw KeyNotFoundException.
    /// </summary>
    public void ShowBottomSkillIcon()
    {
        SkillIconGroup.Clear();
        Item_a.SkillPos = 1;
        Item_b.SkillPos = 2;
        Item_c.SkillPos = 3;
        SkillIconGroup.Add(1, Item_a);
        SkillIconGroup.Add(2, Item_b);
        SkillIconGroup.Add(3, Item_c);
        if (HeroMgr.Instance.skillGroupByHeroID.ContainsKey(HeroMgr.Instance.CurrentHeroID))
        {
            foreach (var item in HeroMgr.Instance.skillGroupByHeroID[HeroMgr.Instance.CurrentHeroID])
            {
                var lv_str = item.Value.skillPoint.ToString();
                var icon_str = ConfigMgr.Instance.getTable("hero_skill")[item.Value.skillID.ToString()]["icon"];
                var name_str = ConfigMgr.Instance.getTable("hero_skill")[item.Value.skillID.ToString()]["name"];
                name_str = I18N.T(name_str);
                SkillIconGroup[item.Key].IconSp.spriteName = icon_str;
                // A skill whose isEffect is 0 gets a black icon tint; the other values are written
                // the same way for every skill.
                if (item.Value.isEffect == 0)
                {
                    Debug.LogError("======================" + item.Key);
                    SkillIconGroup[item.Key].IconSp.color = Color.black;
                }
                SkillIconGroup[item.Key].TopSp.gameObject.SetActive(false);
                SkillIconGroup[item.Key].SkillLv.text = lv_str;
                SkillIconGroup[item.Key].SkillIsActive = true;
                SkillIconGroup[item.Key].SkillID = item.Value.skillID;
                // Every skill's add button appears while HeroMgr.addPointNum is above 0.
                if (HeroMgr.Instance.addPointNum > 0)
                {
                    SkillIconGroup[item.Key].addButton.gameObject.SetActive(true);
                }
                else
                {
                    SkillIconGroup[item.Key].addButton.gameObject.SetActive(false);
                }
            }
        }
        // The experience button glow turns on if any item listed under "res_8" is in the bag, and
        // the loop returns at the first match. With no match the glow ends up off; with no "res_8"
        // entry it keeps its state from InitPage, where it starts off.
        if (ItemMgr.Instance.BagTable_ItemGroupByFuntType.ContainsKey("res_8"))
        {
            for (var i = 0; i < ItemMgr.Instance.BagTable_ItemGroupByFuntType["res_8"].Count; i++)
            {
                if (ItemMgr.Instance.ItemGroupInBag.ContainsKey(ItemMgr.Instance.BagTable_ItemGroupByFuntType["res_8"][i].Item_Id))
                {
                    ShanGuang_Fx.SetActive(true);
                    return;
                }
                ShanGuang_Fx.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Finds the model name for the hero's face in hero_avatar, loads "Hero/" plus that name from
    /// Resources and instantiates it under modelParent with zero local position and unit scale.
    /// </summary>
    private void Creat3Dmodle()
    {
        var hero = ConfigMgr.Instance.getLine(HeroMgr.Instance.CurrentHeroInfo.heroFace, "hero_avatar");
        if (hero != null)
        {
            modleStr = hero["model"];
        }
        var actor = Instantiate(Resources.Load(Path + modleStr)) as GameObject;
        // Heroes in state 3 or 7 cannot be spun, because the rotation component is disabled. The
        // prison overlay is also shown, and its Black area answers a tap with a notice.
        if (HeroMgr.Instance.CurrentHeroInfo.heroState == 3
            || HeroMgr.Instance.CurrentHeroInfo.heroState == 7)
        {
            var rotator = actor.GetComponent<HeroAvatarRotate>();
            if (rotator)
            {
                rotator.enabled = false;
            }
            getChild("Prison").gameObject.SetActive(true);
            UIEventListener.Get(getChild("Prison/Black").gameObject).onClick = ClickBlack;
        }
        else
        {
            var rotator = actor.GetComponent<HeroAvatarRotate>();
            if (rotator)
            {
                rotator.enabled = true;
            }
            getChild("Prison").gameObject.SetActive(false);
        }
        actor.transform.parent = modelParent;
        actor.transform.localPosition = Vector3.zero;
        actor.transform.localScale = Vector3.one;
        actor.transform.localRotation = new Quaternion();
    }

    void ClickBlack(GameObject go)
    {
        UIMgr.Instance.AddMainUINotify(I18N.T("prison_21"));
    }

    /// <summary>
    /// Shows the name saved locally after a rename, and keeps the current label when the saved name
    /// is empty.
    /// </summary>
    private void Hero_RenameFunc()
    {
        if (HeroMgr.Instance.LocalSaveName != string.Empty)
        {
            heroName.text = HeroMgr.Instance.LocalSaveName;
        }
    }

    /// <summary>
    /// The hero ID argument is not used; the bar is always redrawn for the current hero.
    /// </summary>
    private void UpdateHeroEXPFunc(uint heroID)
    {
        HeroEXProBarShow();
    }

    /// <summary>
    /// Each slot shows its add marker when RejectDressEquip's result has equipment for the slot's
    /// type and the slot holds nothing. The two fifth slots also need their unlock thresholds met.
    /// </summary>
    private void OnGetHeroEquipListFunc()
    {
		var Equip = ItemMgr.Instance.RejectDressEquip();
		leftIcon_a.m_AddTo.gameObject.SetActive(ItemMgr.Instance.IsHasEquipByEuipType(leftIcon_a, Equip) && leftIcon_a.IsEquipInAvata == 0);
		leftIcon_b.m_AddTo.gameObject.SetActive(ItemMgr.Instance.IsHasEquipByEuipType(leftIcon_b, Equip) && leftIcon_b.IsEquipInAvata == 0);
		leftIcon_c.m_AddTo.gameObject.SetActive(ItemMgr.Instance.IsHasEquipByEuipType(leftIcon_c, Equip) && leftIcon_c.IsEquipInAvata == 0);
		leftIcon_d.m_AddTo.gameObject.SetActive(ItemMgr.Instance.IsHasEquipByEuipType(leftIcon_d, Equip) && leftIcon_d.IsEquipInAvata == 0);
        leftIcon_e.m_AddTo.gameObject.SetActive(ItemMgr.Instance.IsHasEquipByEuipType(leftIcon_e, Equip) && leftIcon_e.IsEquipInAvata == 0 && DataMgr.Instance.UserData.Level >= DataMgr.Instance.EquipLeftLimit);
		rightIcon_a.m_AddTo.gameObject.SetActive(ItemMgr.Instance.IsHasEquipByEuipType(rightIcon_a, Equip) && rightIcon_a.IsEquipInAvata == 0);
		rightIcon_b.m_AddTo.gameObject.SetActive(ItemMgr.Instance.IsHasEquipByEuipType(rightIcon_b, Equip) && rightIcon_b.IsEquipInAvata == 0);
		rightIcon_c.m_AddTo.gameObject.SetActive(ItemMgr.Instance.IsHasEquipByEuipType(rightIcon_c, Equip) && rightIcon_c.IsEquipInAvata == 0);
		rightIcon_d.m_AddTo.gameObject.SetActive(ItemMgr.Instance.IsHasEquipByEuipType(rightIcon_d, Equip) && rightIcon_d.IsEquipInAvata == 0);
        rightIcon_e.m_AddTo.gameObject.SetActive(ItemMgr.Instance.IsHasEquipByEuipType(rightIcon_e, Equip) && rightIcon_e.IsEquipInAvata == 0 && DataMgr.Instance.GetHighestLvBuild(BuildingType.btype_townhall).BuildLv >= DataMgr.Instance.EquipRightLimit);
    }

    /// <summary>
    /// Below hero level 50 the bar shows exp over the hero_level table's exp for the current level.
    /// For example, 300 exp with 1200 needed gives 0.25 and "300/1200". At level 50 or above the
    /// bar is full, the text reads as max level and the add button is disabled.
    /// </summary>
    private void HeroEXProBarShow()
    {
        if (HeroMgr.Instance.HeroLvGroup.ContainsKey(HeroMgr.Instance.CurrentHeroID))
        {
            var curInfo = HeroMgr.Instance.HeroLvGroup[HeroMgr.Instance.CurrentHeroID];
            LvLable.text = curInfo.heroLV.ToString();
            var expOfCurHeroLv = uint.Parse(ConfigMgr.Instance.getTable("hero_level")[curInfo.heroLV.ToString()]["exp"]);
            var curHeroExp = (float) curInfo.exp;
            // The cap is checked against CurrentHeroInfo.heroLevel, while the table row is picked
            // by the level stored in HeroLvGroup.
            if (HeroMgr.Instance.CurrentHeroInfo.heroLevel < 50)
            {
                m_ProgressBar.value = curHeroExp/expOfCurHeroLv;
                progressbaeLable.text = string.Format("{0}{1}{2}", curHeroExp, "/", expOfCurHeroLv);
            }
        }
        else
        {
            Debug.LogError("NO FIND HERO EXP" + HeroMgr.Instance.CurrentHeroID);
        }
        // This runs even when HeroLvGroup has no entry, so the cap and the add button state are
        // still applied after the error log.
        if (HeroMgr.Instance.CurrentHeroInfo.heroLevel >= 50)
        {
            m_ProgressBar.value = 1.0f;
            progressbaeLable.text = I18N.T("hero_level_max");
            setButtonDisable(addButton);
        }
        else
        {
            setButtonEnable(addButton);
        }
    }

    /// <summary>
    /// Updates the last opened slot from an equipment change event. State 1 writes the new instance
    /// ID, plus the item ID when ForgeDataMgr knows that instance. State 2 clears both IDs and both
    /// property lists. Other states change nothing.
    /// </summary>
    private void UpEquipState(CoreEvent<EquipChangeData> e)
    {
        if (CurrentEquip == null)
        {
            Log.E("当前选择的装备 CurrentEquip 为空");
            return;
        }

        var eventData = e.Data;
        switch (eventData.state)
        {
            case 1:
                if (ForgeDataMgr.Instance.EquipmentInfos != null
                    && ForgeDataMgr.Instance.EquipmentInfos.ContainsKey(e.Data.equipId)
                    && ForgeDataMgr.Instance.EquipmentInfos[e.Data.equipId] != null)
                {
                    CurrentEquip.EquipItemID = ForgeDataMgr.Instance.EquipmentInfos[e.Data.equipId].item_id;
                }
                else
                {
                    Log.E("ForgeDataMgr.Instance.EquipmentInfos 中不包含:{0}",e.Data.equipId);
                }
                // The instance ID is written even when the forge data lookup failed, in which case
                // the slot keeps its old item ID.
                CurrentEquip.EquipItemInstID = e.Data.equipId;
                break;
            case 2:
                CurrentEquip.EquipItemID = 0;
                CurrentEquip.EquipItemInstID = 0;
                CurrentEquip.Dcmain_property.Clear();
                CurrentEquip.Dcsub_property.Clear();
                break;
        }
    }
}
