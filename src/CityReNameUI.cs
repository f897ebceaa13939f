/*
 * Renames a city by spending item 12002: the player types a name, and a use request, or a
 * buy-and-use request when none is held, carries the city id and new name as a JSON string. Awake
 * fills the labels and item details and shows at most one of the two buttons. Update re-checks the
 * input every frame and sets both buttons' enabled state, and the click handlers send the request.
 * The renamePending flag is set by a use click and cleared by the rename notification, a use
 * failure or re-enabling, and Update reads it to keep the use button off in the meantime.
 */
using System.Collections;
using System.Text;
using UnityEngine;
using LitJson;


public class CityReNameUI : MonoBehaviour {

    public uint cityID;
    public UISprite IconSp;
    public UILabel CityName;
    public UIInput ReNameInput;
    public UISprite ItemIcon;
    public UILabel ItemName;
    public UILabel ItemInfo;
    public UILabel ItemNum;
    public UIButton BuyButton;
    public UIButton UseButton;
    public GameObject CloseButton;
    public UISprite SureSp;
    public UILabel lbl_GoldNum;

    public UILabel renameTitle;
    public UILabel nameBG;
    public UILabel InputLable;
    public UILabel haveCount_bg;
    public UILabel UseButton_Lable;
    public UILabel BuyAndUseButton_Lable;

    /// <summary>
    /// Sprite names that Update swaps into SureSp to mark the current input as acceptable or not.
    /// </summary>
    private string SureIsOk = "pro_gou";
    private string SureIsNo = "pro_cha";

    private string reName_str = string.Empty;
    private string Param = string.Empty;
    /// <summary>
    /// Update reads this every frame, so setting UseButton.isEnabled anywhere else lasts only until
    /// the next frame; this flag is what keeps the use button off while a request is out.
    /// </summary>
    private bool renamePending = false;

    void Awake()
    {
        renameTitle.text = I18N.T("item_12002");
        nameBG.text = I18N.T("change_name_7");
        InputLable.text = I18N.T("change_name_10");
        haveCount_bg.text = I18N.T("army_details_9");
        UseButton_Lable.text = I18N.T("item_info_8");
        BuyAndUseButton_Lable.text = I18N.T("btn_buyandsue");


        UseButton.isEnabled = false;

        // Removed in OnDestroy rather than OnDisable, so both handlers still run while
        // CloseButtonFunc has the panel hidden.
        EventSysteam.AttributeNotify_Rename += AttributeNotify_RenameFunc;
        EventSysteam.UsemFailure += UseItemFailureFunc;

        BuyButton.gameObject.SetActive(false);
        UseButton.gameObject.SetActive(false);

        UIEventListener.Get(BuyButton.gameObject).onClick = BuyButtonFunc;
        UIEventListener.Get(UseButton.gameObject).onClick = UesButtonFunc;
        UIEventListener.Get(CloseButton).onClick = CloseButtonFunc;
        ItemIcon.spriteName = ConfigMgr.Instance.getTable("item_bag")["12002"]["icon"];
        string item_Name = ConfigMgr.Instance.getTable("item_bag")["12002"]["key_name"];
        ItemName.text = I18N.T(item_Name);
        string item_St = ConfigMgr.Instance.getTable("item_bag")["12002"]["key_description"];
        ItemInfo.text = I18N.T(item_St);
        ItemNum.text = ItemMgr.Instance.GetHaveCountByItemID_Bag(12002).ToString();
        // A held count above zero shows Use. Otherwise the shop row, if present, shows Buy with
        // its price: pricegold "12500" is shown as 12,500 under a culture with comma grouping.
        // With neither, no action button appears.
        if (ItemMgr.Instance.GetHaveCountByItemID_Bag(12002) > 0)
        {
            UseButton.gameObject.SetActive(true);
        }
        else if(ConfigMgr.Instance.getTable("item_shop").ContainsKey("12002"))
        {
            BuyButton.gameObject.SetActive(true);
            int i=int.Parse(ConfigMgr.Instance.getTable("item_shop")["12002"]["pricegold"]);
            lbl_GoldNum.text = i.ToString("N0");
        }

    }

    void OnEnable()
    {
        // Runs after Awake on first show and on every reopening, so a request left pending when
        // the panel was closed does not keep the use button off.
        renamePending = false;
    }

    public void OnDestroy()
    {
        EventSysteam.AttributeNotify_Rename -= AttributeNotify_RenameFunc;
        EventSysteam.UsemFailure -= UseItemFailureFunc;
    }

    // A refused use sends no notification, so the name can be sent again.
    void UseItemFailureFunc()
    {
        renamePending = false;
    }


    void AttributeNotify_RenameFunc(int type, uint CityID, string NewName)
    {
        // Only type 102 is acted on; any other type leaves the panel and the pending flag as they
        // are.
        if (type == 102)
        {
            renamePending = false;
            UseButton.isEnabled = true;
            CloseButtonFunc(CloseButton);
            UIMgr.Instance.Close(EUIPage.UI_CityView);
            UIMgr.Instance.Close(EUIPage.UI_TownHall);
            UIMgr.Instance.Open(EUIPage.UI_CityView);
        }

    }
    void UesButtonFunc(GameObject ob)
    {
        if (ItemMgr.Instance.AttainItemLv(12002))
        {
            // Length is counted in UTF-8 bytes, from 3 to 20 inclusive. "abc" is 3 bytes and
            // passes, while seven CJK characters take 21 bytes and are refused, even though the
            // box shows only seven characters.
            int reName_strCount = System.Text.Encoding.UTF8.GetBytes(reName_str).Length;
            
              if (reName_strCount < 3 || reName_strCount >20)
            {
               UIMgr.Instance.AddMainUINotify(I18N.T("change_name_11"));
                return;
            } 

            // LitJson turns the Hashtable into an object such as {"id":7,"name":"Rome"}; Hashtable
            // order is not fixed, so key order in the string may vary.
            Hashtable obj = new Hashtable();
                 obj.Add("id", cityID);
                 obj.Add("name", reName_str);
            Param = JsonMapper.Serialize(obj);
            ItemMgr.Instance.UseItem_Request(12002, 1, Param);
            // Blocks a second request until the rename notification, or a refusal of the use,
            // enables the button again.
            renamePending = true;
            UseButton.isEnabled = false;
        }
        else
        {
            string errorCont = I18N.T("item_error_001");

            string errorSt =string.Format(I18N.T("prompt_info_48"), errorCont);
            UIMgr.Instance.PopupDialog((UIMgr.PopupReturnCallback)null,I18N.T("alliance_administration_11_1"), I18N.T("research_16"), errorSt);
        }

    }

    /// <summary>
    /// Same checks and payload as the use path, but renamePending is left as it is, so Update keeps
    /// the buy button enabled while this request is outstanding.
    /// </summary>
    void BuyButtonFunc(GameObject ob)
    {
        if (ItemMgr.Instance.AttainItemLv(12002))
        {
            int reName_strCount = System.Text.Encoding.UTF8.GetBytes(reName_str).Length;

            if (reName_strCount < 3 || reName_strCount >20)
            {
                UIMgr.Instance.AddMainUINotify(I18N.T("change_name_11"));
                return;
            }
            Hashtable obj = new Hashtable();
                obj.Add("id", cityID);
                obj.Add("name", reName_str);

            Param = JsonMapper.Serialize(obj);
            ItemMgr.Instance.buyitem_use_Request(1, 12002, 1, Param);
        }
        else
        {
            string errorCont = I18N.T("item_error_001");

            string errorSt = string.Format(I18N.T("prompt_info_48"), errorCont);
            UIMgr.Instance.PopupDialog((UIMgr.PopupReturnCallback)null, I18N.T("alliance_administration_11_1"), I18N.T("research_16"), errorSt);
        }

    }
    /// <summary>
    /// Only deactivates the panel; subscriptions and fields stay as they are until OnEnable runs
    /// again.
    /// </summary>
    void CloseButtonFunc(GameObject ob){
        gameObject.SetActive(false);
    }

    void Update()
    {
        // Polled every frame. This block is the only place BuyButton gets enabled, and an empty
        // name or one that mismatching flags disables both buttons.
        reName_str = ReNameInput.value;
        if (UIUsefulTool.mismatching(reName_str) || reName_str == string.Empty)
        {
            SureSp.spriteName = SureIsNo;
            UseButton.isEnabled = false;
            BuyButton.isEnabled = false;
        }
        else
        {
            SureSp.spriteName = SureIsOk;
            UseButton.isEnabled = !renamePending;
            BuyButton.isEnabled = true;
            UseButton.defaultColor = Color.white;
            BuyButton.defaultColor = Color.white;
        }
         
    }
}
