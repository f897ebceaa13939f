/*
 * Shows the hero-upgrade page for HeroMgr.CurrentHeroID, where experience items are used on the
 * hero. Open loads the page asset, and fillContent finds the widgets, lists items from the res_8
 * set filtered by hero ID, and fills the experience bar from HeroLvGroup. While open it listens
 * for experience, gold and item events. Experience changes refresh the bar and level, or leave the
 * page once the hero is at level 50. Going back reopens the hero detail page and re-requests that
 * hero's equipment and properties.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using LitJson;
using DG.Tweening;
using proto.new_message;

/// <summary>
/// 英雄升级  强化
/// </summary>
public class UIHeroExpItem : UIBase
{
    private readonly string UIAssetName = "HeroExpItemUI";

    private GameObject BackButton;
    private UILabel UITitle;
    private UIProgressBar expProgressBar;
    private UILabel Label;

    private UISprite HeadPic;
    private UILabel lblName;
    private UILabel lblLevel;
    private UILabel goldLabel;
    private UIGrid ItemParent;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void onLoadRes(List<GameObject> gos)
    {
        base.onLoadRes(gos);
    }

    protected override void addEventListener()
    {
        // Each subscription has a matching removal in removeEventListener.
        EventSysteam.UpdateHeroEXP += UpdateHeroEXPFunc;
        EventSysteam.UpdateUserGold += ShowGold;

        EventSysteam.NotifyItem += CheckIsHaveItem;

    }

    protected override void fillContent()
    {
        InitPage();
        CreatItemCommon();
        SetOrUpdateExp_Show();
        UITitle.text = I18N.T("hero_levelup");
    }
    protected override void handleLanguage()
    {
        getElement<UILabel>("HeroItem/HeroLv").text = I18N.T("hero_levelup_2");
    }

    protected override void removeEventListener()
    {
        EventSysteam.UpdateHeroEXP -= UpdateHeroEXPFunc;
        EventSysteam.UpdateUserGold -= ShowGold;
        EventSysteam.NotifyItem -= CheckIsHaveItem;
    }

    protected override void afterFillContent()
    {
        // Reads CurrentHeroInfo and CurrentHeroName, so both must be set before the page opens.
        lblLevel.text = HeroMgr.Instance.CurrentHeroInfo.heroLevel + "";
        lblName.text = HeroMgr.Instance.CurrentHeroName;
        HeadPic.spriteName = HeroMgr.Instance.ShowHeroIcon(HeroMgr.Instance.CurrentHeroInfo.heroFace, 1);
    }
    public override void Dispose()
    {
        BackButton = null;
        UITitle = null;
        expProgressBar = null;
        Label = null;
        ItemParent = null;
        base.Dispose();
    }


    //获取组件
    private void InitPage()
    {
        BtnCharge = getElement<UIButton>("Top/BtnRechargeGold");
        UITitle = getElement<UILabel>("Top/Label");
        BackButton = getChild("Top/Btn_Return").gameObject;
        expProgressBar = getElement<UIProgressBar>("ProgressBar");
        Label = getElement<UILabel>("ProgressBar/Label");
        ItemParent = getElement<UIGrid>("ListBg/ItemPanel/Grid");

        goldLabel = getElement<UILabel>("Top/BtnRechargeGold/Label");
        UIEventListener.Get(BackButton).onClick = BackButtonFunc;
        lblLevel = getElement<UILabel>("HeroItem/lbl_HeroLv");
        lblName = getElement<UILabel>("HeroItem/lbl_Name");
        HeadPic = getElement<UISprite>("HeroItem/HeadPic");

        // Fills the gold label at once; the argument is not used.
        ShowGold(0);
       
    }

    public override void ClickReturnBack()
    {
        BackButtonFunc(null);
    }



    private void ShowGold(int gold)
    {
        // Always reads current gold from user data; N0 adds group separators with no decimals,
        // e.g. 1234567 shows as "1,234,567" in an English culture.
        goldLabel.text = string.Format("{0:N0}", DataMgr.Instance.UserData.Gold);
    }


    private void BackButtonFunc(GameObject ob)
    {

        // Swaps pages first, then requests fresh equipment and properties so the detail page shows
        // the upgraded hero.
        UIMgr.Instance.Close(EUIPage.UI_HeroExpItem);
        UIMgr.Instance.Open(EUIPage.UI_HeroParticularInfo);
        DataMgr.Instance.CloseSpacePage();//关闭材料不够时弹出的提示窗口
        HeroMgr.Instance.Send_c2s_get_hero_equip_request(HeroMgr.Instance.CurrentHeroID);//获取英雄装备
        HeroMgr.Instance.c2s_hero_property_request(HeroMgr.Instance.CurrentHeroID);
        foreach (HeroInfo heroinfo in HeroMgr.Instance.heroGroup)
        {

            // Repoints CurrentHeroInfo at the object in heroGroup with the same ID, taking the
            // last match.
            if (heroinfo.heroID == HeroMgr.Instance.CurrentHeroID)
            {
                HeroMgr.Instance.CurrentHeroInfo = heroinfo;
            }
        }
    }

    private void CreatItemCommon()
    {
        Hashtable parameter = null;
        string jsonStr = string.Empty;

        parameter = new Hashtable();
        // The filter passed on is a JSON object such as {"id":12} for hero 12.
        parameter.Add("id", HeroMgr.Instance.CurrentHeroID);

        jsonStr = JsonMapper.Serialize(parameter);
        ItemMgr.Instance.GetItemObjList("res_8", ItemParent, jsonStr);

        CheckIsHaveItem();
    }

    private void CheckIsHaveItem()
    {
        // After 0.01 seconds, an empty or destroyed grid shows the no-item tip; the callback
        // returns false in both branches.
        TimerMgr.Instance.AddTimer(() =>
        {
            if (ItemParent && ItemParent.transform.childCount > 0 )
            {
                return false;
            }
            else
            {
                DataMgr.Instance.whetherOpenSpacePage(0, "no_item_tips_4", true,-150);
                return false;
            }
        }, 0.01f, 0, 0);
    }

    /// <summary>
    /// 设置/显示经验值
    /// </summary>
    private void SetOrUpdateExp_Show()
    {
        if (HeroMgr.Instance.HeroLvGroup.ContainsKey(HeroMgr.Instance.CurrentHeroID))
        {         
            HeroMgr.HeroLV lv = HeroMgr.Instance.HeroLvGroup[HeroMgr.Instance.CurrentHeroID];
            // The max is the "exp" column of the hero_level row for the current level, e.g. 300 of
            // 1200 gives a bar value of 0.25 and the label "300/1200".
            uint maxExp = uint.Parse(ConfigMgr.Instance.getTable("hero_level")[lv.heroLV.ToString()]["exp"]);
            float curExp = (float)lv.exp;
            expProgressBar.value = curExp / maxExp;  
            Label.text = string.Format("{0}{1}{2}", curExp, @"/", maxExp);
            
        }
        else
        {
            UnityEngine.Debug.LogError("NO FIND HERO EXP" + HeroMgr.Instance.CurrentHeroID);
        }
    }

    //增加经验后更新表现
    private void UpdateHeroEXPFunc(uint heroID)
    {
        UnityEngine.Debug.LogError("heroID="+ heroID);
        // At level 50 or more a max-level notice shows and the page goes back via BackButtonFunc.
        if (HeroMgr.Instance.CurrentHeroInfo.heroLevel >= 50)
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("hero_level_max"));
            BackButtonFunc(null);
        }
        else
        {
            SetOrUpdateExp_Show();
            goldLabel.text = string.Format("{0:N0}", DataMgr.Instance.UserData.Gold);
            lblLevel.text = HeroMgr.Instance.CurrentHeroInfo.heroLevel + "";
        }
    }
}
