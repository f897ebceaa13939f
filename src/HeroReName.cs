/*
 * Drives a hero rename panel that is paid for with item 12003. SetHeroUIShow runs Init, which
 * attaches the button handlers and fills in the item's icon, name, description and owned count
 * from the "item_bag" table. It shows the use button when the item is owned, or else the buy
 * button and gold price when "item_shop" lists it. Update copies the input text into reName_str
 * every frame and turns both buttons on or off. Either handler checks the name's length, sends the
 * hero id and new name as JSON with its request, stores the name locally and raises the close
 * event.
 */
using UnityEngine;
using System.Collections;
using System.Text;


public class HeroReName : MonoBehaviour
{
    /// <summary>
    /// 英雄ID
    /// </summary>
    public uint HeroID;

    public UISprite HeroIcon;
    public UILabel HeroName;
    public UILabel HeroLv;
    /// <summary>
    /// 道具ICON
    /// </summary>
    public UISprite ItemIcon;
    /// <summary>
    /// 已拥有数量
    /// </summary>
    public UILabel HaveCount;
    /// <summary>
    /// 道具名字
    /// </summary>
    public UILabel ItemName;
    /// <summary>
    /// 道具信息
    /// </summary>
    public UILabel ItemInfo;
    public UIInput m_Input;
    public UIButton BuyButton;
    public UIButton UesButton;
    public GameObject CloseButton;

    public UISprite SureSp;

    public UILabel lbl_GoldNum;

	public UILabel Title;
	public UILabel InputLable;
	public UILabel InputLable_in;
	public UILabel haveLable;
	public UILabel buyLable;
	public UILabel UseLable;
	
	private UIInput input;
	
	/// <summary>
	/// Sprite names given to SureSp: the first when the typed name passes the check in Update, the
	/// second when it fails.
	/// </summary>
	private string SureIsOk = "pro_gou";
	private string SureIsNo = "pro_cha";
	
	/// <summary>
	/// Refreshed every frame by Update from m_Input; both purchase handlers read it.
	/// </summary>
	private string reName_str = string.Empty;
	
	private string Param = string.Empty;

    /// <summary>
    /// Sets only fixed localized captions; Init calls it last.
    /// </summary>
    private void SetShow()
    {
		Title.text = I18N.T("hero_name_1");
		InputLable.text = I18N.T("change_name_9");
		haveLable.text = I18N.T("hero_name_3");
		buyLable.text = I18N.T("hero_name_5");
		UseLable.text = I18N.T("hero_name_4");
	}


    private void Init()
    {
		// Taken from the parent of InputLable_in; only its placeholder is set here, while Update
		// reads m_Input.
		input = InputLable_in.transform.parent.GetComponent<UIInput>();
		input.defaultText = I18N.T("change_name_10");

        UIEventListener.Get(CloseButton).onClick = CancleButtonFunc;
        UIEventListener.Get(BuyButton.gameObject).onClick = BuyButtonButtonFunc;
        UIEventListener.Get(UesButton.gameObject).onClick = UesButtonFunc;
        // Both buttons start hidden so that at most one is shown; if the item is neither owned nor
        // in the shop, neither appears.
        BuyButton.gameObject.SetActive(false);
        UesButton.gameObject.SetActive(false);

        ItemIcon.spriteName = ConfigMgr.Instance.getTable("item_bag")["12003"]["icon"];
        string namekey = ConfigMgr.Instance.getTable("item_bag")["12003"]["key_name"];
        ItemName.text = I18N.T(namekey);
        string describekey = ConfigMgr.Instance.getTable("item_bag")["12003"]["key_description"];
        ItemInfo.text = I18N.T(describekey);
        HaveCount.text = ItemMgr.Instance.GetHaveCountByItemID_Bag(12003).ToString();
        if (ItemMgr.Instance.GetHaveCountByItemID_Bag(12003) > 0)
        {
            UesButton.gameObject.SetActive(true);
        }
        else if (ConfigMgr.Instance.getTable("item_shop").ContainsKey("12003"))
        {
            BuyButton.gameObject.SetActive(true);
            // int.Parse throws if "pricegold" is not an integer; "N0" adds group separators and no
            // decimals, e.g. 1500 becomes "1,500" under a comma-grouping culture.
            int price = int.Parse(ConfigMgr.Instance.getTable("item_shop")["12003"]["pricegold"]);
            lbl_GoldNum.text = (price).ToString("N0");
        }

        SetShow();
    }

    private void CancleButtonFunc(GameObject ob)
    {
        EventSysteam.RaiseCloseHeroReNameUI();
    }

    private void UesButtonFunc(GameObject ob)
    {
        // The level gate from AttainItemLv comes before the name check; on failure a dialog shows
        // the "error_502" text instead.
        if (ItemMgr.Instance.AttainItemLv(12003))
        {
            // Length is counted in UTF-8 bytes, so 3 to 19 bytes pass: "abc" is 3 bytes and
            // passes, while seven common Chinese characters make 21 bytes and are rejected.
            int LenthSize = System.Text.Encoding.UTF8.GetBytes(reName_str).Length;
            if (LenthSize < 3 || LenthSize >= 20)
            {
                UIMgr.Instance.AddMainUINotify(I18N.T("change_name_11"));
                return;
            }

            // Serialized to a JSON object with "id" and "name" keys, which goes to the server with
            // the item request.
            Hashtable ht = new Hashtable();
            ht.Add("id", HeroMgr.Instance.CurrentHeroID);
            ht.Add("name", reName_str);
            Param = JsonMapper.Serialize(ht);

            ItemMgr.Instance.UseItem_Request(12003, 1, Param);
            // Saved as soon as the request is sent, without waiting for a reply, and then the
            // panel closes through the close event.
            HeroMgr.Instance.LocalSaveName = reName_str;
            CancleButtonFunc(CloseButton.gameObject);
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, new string[] { I18N.T("alliance_administration_11_1"), I18N.T("research_16"), string.Format(I18N.T("prompt_info_48"), I18N.T("error_502")) });
        }
    }

    private void BuyButtonButtonFunc(GameObject ob)
    {
        if (ItemMgr.Instance.AttainItemLv(12003))
        {
            int LenthSize = System.Text.Encoding.UTF8.GetBytes(reName_str).Length;
            if (LenthSize < 3 || LenthSize >= 20)
            {
                UIMgr.Instance.AddMainUINotify(I18N.T("change_name_11"));
                return;
            }

            Hashtable ht = new Hashtable();
            ht.Add("id", HeroMgr.Instance.CurrentHeroID);
            ht.Add("name", reName_str);
            Param = JsonMapper.Serialize(ht);
            // Mirrors UesButtonFunc but calls the buy-and-use request, with 1 as its first
            // argument.
            ItemMgr.Instance.buyitem_use_Request(1, 12003, 1, Param);
            HeroMgr.Instance.LocalSaveName = reName_str;
            CancleButtonFunc(CloseButton.gameObject);
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, new string[] { I18N.T("alliance_administration_11_1"), I18N.T("research_16"), string.Format(I18N.T("prompt_info_48"), I18N.T("item_error_001")) });
        }
    }

    /// <summary>
    /// Entry point; must run before the buttons respond, because Init attaches their click
    /// handlers.
    /// </summary>
    public void SetHeroUIShow(int m_HeroFaceID, string m_HeroName, string m_HeroLv)
    {
        Init();
        HeroIcon.spriteName = HeroMgr.Instance.ShowHeroIcon(m_HeroFaceID, 2);
        HeroName.text = m_HeroName;
        HeroLv.text = m_HeroLv;
    }
    /// <summary>
    /// Overwrites the count and description that Init set, using the given item id.
    /// </summary>
    public void SetItemUIShow(uint ItemID)
    {
        HaveCount.text = ItemMgr.Instance.GetHaveCountByItemID_Bag(ItemID).ToString();
        ItemInfo.text = ItemMgr.Instance.GetInfobyItemID(ItemID);
    }

    void Update()
    {
        reName_str = m_Input.value;

        // An empty name, or one that UIUsefulTool.mismatching flags, disables both buttons, even a
        // hidden one.
        if(UIUsefulTool.mismatching(reName_str) || reName_str == string.Empty)
        {
            SureSp.spriteName = SureIsNo;
            UesButton.isEnabled = false;
            BuyButton.isEnabled = false;
        }
        else
        {
            SureSp.spriteName = SureIsOk;
            UesButton.isEnabled = true;
            BuyButton.isEnabled = true;
            UesButton.defaultColor  = Color.white;
            BuyButton.defaultColor  = Color.white;
        }
    }


}
