/*
 * Confirm panel for a skill change: it shows the old and new skill side by side and pays for the
 * change with item 14201. SetUI_TopInfoShow and SetUI_BottopmInfoShow fill it, and the bottom part
 * shows Sure when the bag holds the item and Buy otherwise. Both buttons send the hero ID, slot
 * and chosen skill as a JSON string, Sure as an item use and Buy as a buy-and-use request, then
 * move the panel off screen.
 */
using System.Collections;
using LitJson;
using UnityEngine;

public class HeroSkillChangeSureUI : MonoBehaviour 
{
    public UILabel TopTitle;
    public UILabel CancleLable;
    public UILabel SureLable;
    public UILabel BuyLable;
    public UILabel PriceLable;

    public UISprite TopIconLeft;
    public UILabel TopLableLeft;

    public UISprite TopIconRight;
    public UILabel TopLableRight;

    public UISprite BottomIcon;
    public UILabel ItemName;
    public UILabel ItemInfo;

    public GameObject CancleButton;
    public GameObject SureButton;
    public GameObject closeBG;
    public GameObject BuyButton;

    public UILabel Label_bg; 

    public void SetButtonEvent()
    {
        UIEventListener.Get(CancleButton).onClick = CancleButtonFunc;
        UIEventListener.Get(SureButton).onClick = SureButtonFunc;
        UIEventListener.Get(closeBG).onClick = CancleButtonFunc;
        UIEventListener.Get(BuyButton).onClick = BuyButtonFunc;
    }
    void CancleButtonFunc(GameObject ob)
    {
        // Reports false, so the owning page moves the picker back on screen instead of closing.
        EventSysteam.RaiseHeroSkillChangeSure(false);
    }
    void SureButtonFunc(GameObject ob)
    {
        Debug.LogError("发送切换消息!");
        string str = string.Empty;
        // The values for hero_id, skill_pos and skill_id come from HeroMgr, written when the
        // picker opened and when a skill was selected.
        Hashtable hh = new Hashtable();
        hh.Add("hero_id", HeroMgr.Instance.CurrentHeroID);
        hh.Add("skill_pos", HeroMgr.Instance.CurSend_SkillPos);
        hh.Add("skill_id", HeroMgr.Instance.changeSelectSkillID);

        str = JsonMapper.Serialize(hh);
        ItemMgr.Instance.UseItem_Request(14201, 1, str);

        // The panel is hidden by moving it to the same off-screen position the owning page uses
        // for hidden panels.
        gameObject.transform.localPosition = new Vector3(0, -1500, 0);
        
    }
    private void BuyButtonFunc(GameObject ob)
    {
        //金币购买按钮受用
        string str = string.Empty;
        Hashtable hh = new Hashtable();
        hh.Add("hero_id", HeroMgr.Instance.CurrentHeroID);
        hh.Add("skill_pos", HeroMgr.Instance.CurSend_SkillPos);
        hh.Add("skill_id", HeroMgr.Instance.changeSelectSkillID);

        str = JsonMapper.Serialize(hh);

        ItemMgr.Instance.buyitem_use_Request(1, 14201, 1, str);

        gameObject.transform.localPosition = new Vector3(0, -1500, 0);
    }

    public void SetUI_TopInfoShow(string leftIcon,string leftLable,string rightIcon,string rightLable)
    {
        TopIconLeft.spriteName = leftIcon;
        TopLableLeft.text = leftLable;

        TopIconRight.spriteName = rightIcon;
        TopLableRight.text = rightLable;
    }
    public void SetUI_BottopmInfoShow()
    {
        BottomIcon.spriteName = ConfigMgr.Instance.getTable("item_bag")[14201.ToString()]["icon"];

        // Without a price entry the label keeps its previous text.
        if (ItemMgr.Instance.Itempricegold.ContainsKey("14201"))
        {
            PriceLable.text = ItemMgr.Instance.Itempricegold["14201"].ToPermil();
        }
        string name = ConfigMgr.Instance.getTable("item_bag")[14201.ToString()]["key_name"];
        name = I18N.T(name);

        ItemName.text = name;

        uint count = ItemMgr.Instance.GetHaveCountByItemID_Bag(14201);
        Label_bg.text = string.Format("{0}{1}", I18N.T("army_details_9"), count.ToString());

        // Exactly one of Sure and Buy is active, and a count of 0 leaves only Buy.
        if (count > 0)
        {
            SureButton.SetActive(true);
            BuyButton.SetActive(false);
        }
        else
        {
            SureButton.SetActive(false);
            BuyButton.SetActive(true);
        }

        string info = ConfigMgr.Instance.getTable("item_bag")[14201.ToString()]["key_description"];
        info = I18N.T(info);

        ItemInfo.text = info;
    }
}
