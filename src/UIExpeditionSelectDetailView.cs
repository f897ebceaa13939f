/*
 * A popup for one march that shows its hero, its troops, the travel time and speed bonus, and how
 * many of the ItemId item the player holds, with a button to continue the march. Open loads the
 * asset named in Awake. fillContent then reads the march_pre_info passed as data and fills the
 * march button, the hero section and the army section in turn. ClickMarch checks the march queue
 * limit and the item stock. It then either opens a purchase popup or sends the continue-march
 * request with the time computed in InitMarchBtn. Item updates keep the count label current, and
 * the expedition-section event closes the window.
 */
using System;
using System.Linq;
using UnityEngine;

public class UIExpeditionSelectDetailView : UIBase
{
    /// <summary>
    /// Item that must be in the bag to continue a march. It is also the only item whose update
    /// notifications UpdateItemCount accepts.
    /// </summary>
    private const int ItemId = 43202;

    private UISprite heroFace;
    private UILabel heroName;
    private UILabel heroLblPower;
    private UILabel heroPower;
    private UILabel heroLevel;
    private Transform heroLevelBg;

    private UIGrid grid;
    private Transform prefab;

    private UILabel lblTime;
    private UILabel lblBuff;
    private UILabel lblItem;
    /// <summary>
    /// Travel time worked out by InitMarchBtn and sent with the request in ClickMarch. It stays 0
    /// until fillContent has run.
    /// </summary>
    private int _marchTime=0;
    private march_pre_info pInfo;

    /// <summary>
    /// Running stock of ItemId. fillContent seeds it from the bag, and each item-update delta
    /// adjusts it afterwards.
    /// </summary>
    private uint curItemCount;

    private UIButton btn;


    private void Awake()
    {
        anb = "Battle_poptwo";
    }

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", anb);
    }

    protected override void fillContent()
    {

        base.fillContent();
        // Every Init method below reads pInfo.MarchInfo, so pInfo must be set before they are
        // called.
        pInfo = m_Data as march_pre_info;
        Transform bgBlack = getChild("Bg-black");
        UIEventListener.Get(bgBlack.gameObject).onClick = CloseWindow;

        this.getElement<UILabel>("Top_Title").text = I18N.T("march_continue_4");

        lblItem = this.getElement<UILabel>("Icon/Lbl");

        InitMarchBtn();

        InitHeroInfo();

        InitArmyInfo();

        curItemCount = ItemMgr.Instance.GetHaveCountByItemID_Bag(ItemId);
        // A delta of 0 leaves the seeded count unchanged and only renders the label.
        UpdateItemCount(ItemId, 0);
    }

    private void InitArmyInfo()
    {
        grid = this.getElement<UIGrid>("ListPanel/Grid");
        prefab = getChild("Item");
        this.getElement<UILabel>("Info_title/Lbl_name").text = I18N.T("March_Army_Detail_1");
        this.getElement<UILabel>("Info_title/Lbl_num").text = I18N.T("mail_6_3");
        marchinfo info = pInfo.MarchInfo;
        // A null or empty troop list leaves the grid empty and skips the reposition.
        if (info.Alist != null && info.Alist.Count > 0)
        {
            var list = info.Alist;
            GameObject Tmp = null;
            for (int i = 0, len = list.Count; i < len; i++)
            {
                Tmp = Instantiate(prefab.gameObject) as GameObject;
                // A failed clone is logged and skipped, so the remaining troops are still listed.
                if (Tmp == null)
                {
                    Log.E("预制克隆失败");
                    continue;
                }
                SetInfo(Tmp, list[i]);
                UIUsefulTool.SetGridChild(Tmp, grid.transform);
            }
            // The grid is repositioned once, after all rows are added. The scroll view sits on the
            // grid's parent and is reset to its start.
            grid.Reposition();
            grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        }
    }

    private void InitHeroInfo()
    {
        heroFace = this.getElement<UISprite>("Top_info/Icon");
        heroName = this.getElement<UILabel>("Top_info/Lbl_name");
        heroLblPower = this.getElement<UILabel>("Top_info/Lbl_power");
        heroPower = this.getElement<UILabel>("Top_info/Lbl_power2");
        heroLevel = this.getElement<UILabel>("Top_info/Icon/bg/level");
        heroLevelBg = getChild("Top_info/Icon/bg");

        marchinfo info = pInfo.MarchInfo;
        // A HeroID of 0 means the march has no hero: the level badge is hidden, a placeholder face
        // is shown and the text is cleared. If the id is not found in heroGroup, an error is
        // logged and the labels keep the prefab's text.
        if (info.HeroID > 0)
        {
            int i = HeroMgr.Instance.heroGroup.FindIndex(item =>
            {
                return item.heroID == info.HeroID;
            });
            if (i > -1)
            {
                var heroInfo = HeroMgr.Instance.heroGroup[i];
                heroFace.spriteName = HeroMgr.Instance.ShowHeroIcon(heroInfo.heroFace, 1);
                heroName.text = heroInfo.heroName;

                heroPower.text = StringExtend.ToPermil(heroInfo.heroPower);
                // The localized power caption is formatted with an empty argument so that its
                // placeholder comes out blank.
                heroLblPower.text = string.Format(I18N.T("player_info_34"), string.Empty);
                heroLevel.text = heroInfo.heroLevel.ToString();
            }
            else
            {
                Log.E("找不到英雄:{0}", info.HeroID);
            }
        }
        else
        {
            heroLevelBg.gameObject.SetActive(false);
            heroFace.spriteName = "Hero_black";
            heroName.text = heroPower.text = heroLblPower.text = string.Empty;
        }
    }

    private void UpdateItemCount(uint itemId, uint addCount)
    {
        // Notifications for any other item are ignored.
        if (itemId != ItemId) return;
        curItemCount += addCount;
        string str = StringExtend.ToPermil(curItemCount);
        // A count that formats as "0" is wrapped in the FF2200 colour tag. Any other count gets
        // 381600.
        if (str == "0")
        {
            str = string.Format("[{0}]{1}[-]", "FF2200", str);
        }
        else
        {
            str = string.Format("[{0}]{1}[-]", "381600", str);
        }
        // The label reads as name, held count and "/1". The 1 matches the minimum of one item that
        // ClickMarch checks for.
        lblItem.text = string.Format("[381600]{0}  [-]{1}[381600]/{2}[-]", I18N.T("march_continue_5"), str, 1);
    }

    private void InitMarchBtn()
    {
        this.getElement<UILabel>("Btn_Employing/Lbl").text = I18N.T("btn_city_management_7");

        lblTime = this.getElement<UILabel>("Btn_Employing/Lbl_time");
        lblBuff = this.getElement<UILabel>("Btn_Employing/Lbl_buff");
        uint heroId = pInfo.MarchInfo.HeroID;
        marchinfo info = pInfo.MarchInfo;
        // The gain is shown divided by 100 with two decimals, so a gain of 1250 displays as
        // "+12.50%".
        int gain = March_Time_Compute.Get_March_Speed_Gain(heroId, info.MType);
        lblBuff.text = string.Format("+{0:N2}%", gain / 100f);

        System.Collections.Generic.List<uint> aidlist = new System.Collections.Generic.List<uint>();

        // Troop ids are de-duplicated, so each AID is passed to the time calculation once. Repeats
        // are logged and skipped.
        foreach (var item in info.Alist)
        {
            if (aidlist.Contains(item.AID))
            {
                Log.E("重复的AID:{0}忽略", item.AID);
                continue;
            }
                aidlist.Add(item.AID);
        }


        int speedTime = March_Time_Compute.Get_March_Speed_Time(gain, heroId, aidlist,
                                                pInfo.m_type, info.TargetX, info.TargetY, pInfo.Pos_X,
                                                pInfo.Pos_Y);

        // For a massing march, the unreduced time is stored in lastMarchTime and then cut by the
        // fraction itemLastMarchTime. For example, 600 with 0.25 gives 600 - 150 = 450, with the
        // cast truncating any fraction.
        if (pInfo.m_type == march_Type.march_massing_go)
        {
            BattleMassDataMgr.Instance.lastMarchTime = speedTime;
            speedTime -= (int)(speedTime * BattleMassDataMgr.Instance.itemLastMarchTime);
        }
        lblTime.text = UIUsefulTool.FormatTimeStr(speedTime);
        _marchTime = speedTime;

        btn = this.getElement<UIButton>("Btn_Employing");
        // The handler is bound by its method name, so renaming ClickMarch breaks the button.
        setButtonClickEvent(btn, this, "ClickMarch");
    }

    private void SetInfo(GameObject go, Army_Info info)
    {
        // The troop's row comes from the "fight_arms" config, keyed by its AID. Its key_name is
        // localized for the label.
        var dic = ConfigMgr.Instance.getLine((int)info.AID, "fight_arms");

        this.getElement<UILabel>(go.transform, "Lbl_name").text = I18N.T(dic["key_name"]);
        this.getElement<UILabel>(go.transform, "Lbl_num").text = StringExtend.ToPermil(info.ACount);
    }

    protected override void addEventListener()
    {
        base.addEventListener();
        EventMgr.Instance.AddEventListener<bool>(ECoreEventType.On_Expedition_Section, OnSendExpeditionMarch);
        // removeEventListener detaches the same two handlers, so the two lists must stay matched.
        EventSysteam.NotifyItemUpdata2 += UpdateItemCount;
    }

    protected override void removeEventListener()
    {
        base.removeEventListener();
        EventMgr.Instance.RemoveEventListener<bool>(ECoreEventType.On_Expedition_Section, OnSendExpeditionMarch);
        EventSysteam.NotifyItemUpdata2 -= UpdateItemCount;
    }

    private void OnSendExpeditionMarch(CoreEvent<bool> arg)
    {
        // Any On_Expedition_Section event closes the popup, whatever its bool value.
        CloseWindow(null);
    }


    private void ClickMarch()
    {
        var queueData = DataMgr.Instance.GetCityTimeQueue(DataMgr.CCastleGuid, TimeQueueType.March);
        var uibars = queueData.UIBars;
        var maxNum = queueData.MaxNum;
        // Counts the march-queue bars that are not stationed troops. For example, with a maximum
        // of 3 and bars for 2 marches plus 1 stationed troop, the count is 2 and the march
        // proceeds.
        var targetBars =
            uibars.Keys.Select(key => uibars[key]).Count(bar => bar.MarchBarInfo.MType != march_Type.station_stay);

        if (targetBars >= maxNum)
        {
            UIMgr.Instance.PopupDialog(null, new[]
                                             {
                                                 I18N.T("alliance_administration_11_1"),
                                                 I18N.T("research_16"),
                                                 I18N.T("prompt_info_60")
                                             });
            return;
        }

        // This check uses the live bag count, not curItemCount. With none held, the buy popup
        // opens at the button's screen position instead of sending.
        if (ItemMgr.Instance.GetHaveCountByItemID_Bag(ItemId) < 1)
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("prompt_info_49"));
            UIShopItemPop.ItemPos pos = new UIShopItemPop.ItemPos
                                        {
                                            itemId = ItemId,
                                            itemPos =
                                                UIUsefulTool.GetScreenPos(UICamera.currentCamera,
                                                                          btn.transform.position)
                                        };

            UIMgr.Instance.Open(EUIPage.UI_Buy_Item_Pop, pos);
        }
        else
        {
            // The preview's own position is sent as the target, together with its march type, the
            // march id and the stored travel time.
            GameMgr.Instance.ExpeditionSelectController.SendGoonMarch(pInfo.Pos_X, pInfo.Pos_Y, pInfo.m_type, pInfo.MarchInfo.marchID,_marchTime);
        }
    }

    private void CloseWindow(GameObject go)
    {
        // Takes a GameObject so that it can serve as the click handler for the black background.
        Close();
    }
}
