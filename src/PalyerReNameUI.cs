/*
 * Runs the player rename dialog. Awake fills the labels, the held count of item 12001, the avatar
 * and the level, then shows Use if the item is held or Buy-and-use if the shop lists it. Update
 * copies the input into reName_str each frame and enables the buttons from it. The click handlers
 * check the item level and the name's byte length, wrap the name in JSON and send a use or
 * buy-and-use request. renamePending is set when a use request goes out and cleared by a type-5
 * rename notification, a use failure or the dialog being enabled again.
 */
using System.Collections;
using System.Text;
using UnityEngine;
using LitJson;


/// <summary>
/// Dialog that renames the player with item 12001, or buys it with gold and uses it when none is
/// held.
/// </summary>
public class PalyerReNameUI : MonoBehaviour
{

    public UISprite IconSp;
    public UILabel PlaylvLable;
    public UILabel PlayerName;
    public UIInput ReNameInput;
    public UISprite ItemIcon;
    public UILabel ItemName;
    public UILabel ItemInfo;
    public UILabel ItemNum;
    public UIButton UseButton;
    public UIButton BuyAndUseButton;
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
    /// Sprite names for the check and cross marks that Update shows next to the input.
    /// </summary>
    private string SureIsOk = "pro_gou";
    private string SureIsNo = "pro_cha";

    /// <summary>
    /// Holds the input value from the last Update, so the click handlers validate and send that
    /// copy rather than reading the input themselves.
    /// </summary>
    private string reName_str = string.Empty;
    private string Param = string.Empty;
    /// <summary>
    /// While true, Update keeps UseButton disabled even when the typed name is valid.
    /// </summary>
    private bool renamePending = false;
    void OnEnable()
    {
        // CloseButtonFunc only deactivates the dialog, so reopening it runs OnEnable; clearing the
        // flag here stops an unanswered request from locking Use for good.
        renamePending = false;
    }
    void Awake()
    {
        renameTitle.text = I18N.T("item_12001");
        nameBG.text = I18N.T("change_name_8");
        InputLable.text = I18N.T("change_name_10");
        haveCount_bg.text = I18N.T("army_details_9");
        UseButton_Lable.text = I18N.T("item_info_8");
        BuyAndUseButton_Lable.text = I18N.T("btn_buyandsue");

        // These are static events, so OnDestroy must remove both handlers; a dialog that is only
        // deactivated stays subscribed and still reacts.
        EventSysteam.AttributeNotify_Rename += AttributeNotify_RenameFunc;
        EventSysteam.UsemFailure += UseItemFailureFunc;

        UIEventListener.Get(UseButton.gameObject).onClick = UesButtonFunc;
        UIEventListener.Get(BuyAndUseButton.gameObject).onClick = BuyAndUesButtonFunc;
        UIEventListener.Get(CloseButton).onClick = CloseButtonFunc;

        ItemIcon.spriteName = ConfigMgr.Instance.getTable("item_bag")["12001"]["icon"];
        string item_32 = ConfigMgr.Instance.getTable("item_bag")["12001"]["key_name"];
        ItemName.text = I18N.T(item_32);
        string item_St = ConfigMgr.Instance.getTable("item_bag")["12001"]["key_description"];
        ItemInfo.text = I18N.T(item_St);
        ItemNum.text = ItemMgr.Instance.GetHaveCountByItemID_Bag(12001).ToString();
        PlayerName.text = ItemMgr.Instance.PalyerName;
        // HeadID is cast to uint for the avatar table lookup.
        IconSp.spriteName = FGetTableValue.Get_Player_Avatar_Info((uint)DataMgr.Instance.UserData.HeadID, "icon");
        PlaylvLable.text = DataMgr.Instance.UserData.Level.ToString();

        // Both buttons are hidden first so that at most one is shown; if the item is neither held
        // nor sold, neither appears.
        BuyAndUseButton.gameObject.SetActive(false);
        UseButton.gameObject.SetActive(false);

        if (ItemMgr.Instance.GetHaveCountByItemID_Bag(12001) > 0)
        {
            UseButton.gameObject.SetActive(true);
        }
        else if (ConfigMgr.Instance.getTable("item_shop").ContainsKey("12001"))
        {
            BuyAndUseButton.gameObject.SetActive(true);
            // int.Parse throws if the table's price is not an integer string; "N0" then adds group
            // separators and no decimals, e.g. 1500 becomes "1,500".
            int i = int.Parse(ConfigMgr.Instance.getTable("item_shop")["12001"]["pricegold"]);
            lbl_GoldNum.text = i.ToString("N0");
        }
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
        // 5 is the rename type handled here; the city dialog reacts to 102.
        if (type == 5)
        {
            renamePending = false;
            UseButton.isEnabled = true;
            // This reuses the close handler, so the dialog is hidden, not destroyed, after a
            // successful rename.
            CloseButtonFunc(CloseButton);
        }
    }
    void UesButtonFunc(GameObject ob)
    {
        // AttainItemLv gates the request; when it fails, the else branch builds a popup by
        // inserting item_error_001 into the prompt_info_48 format.
        if (ItemMgr.Instance.AttainItemLv(12001))
        {
            // Example: "ab" is 2 bytes and is refused; "abc" is 3 and passes; seven 3-byte
            // characters give 21 and pass, but eight give 24 and are refused.
            int reName_strCount = System.Text.Encoding.UTF8.GetBytes(reName_str).Length;
            // The limit here is 3 to 21 UTF-8 bytes, one more than the city rename allows.
            if (reName_strCount < 3 || reName_strCount > 21)
            {
                UIMgr.Instance.AddMainUINotify(I18N.T("change_name_11"));
                return;
            }
			
            // Only the name is sent; the server knows which player from the session.
            Hashtable obj = new Hashtable();
                obj.Add("name", reName_str);
            Param = JsonMapper.Serialize(obj);
            ItemMgr.Instance.UseItem_Request(12001, 1, Param);
            renamePending = true;
            UseButton.isEnabled = false;
        }
        else
        {
            string errorCont = I18N.T("item_error_001");

            string errorSt = string.Format(I18N.T("prompt_info_48"), errorCont);
            UIMgr.Instance.PopupDialog((UIMgr.PopupReturnCallback)null, I18N.T("alliance_administration_11_1"), I18N.T("research_16"), errorSt);
        }

    }

    void BuyAndUesButtonFunc(GameObject ob)
    {
        if (ItemMgr.Instance.AttainItemLv(12001))
        {
            int reName_strCount = System.Text.Encoding.UTF8.GetBytes(reName_str).Length;
            if (reName_strCount < 3 || reName_strCount > 21)
            {
                UIMgr.Instance.AddMainUINotify(I18N.T("change_name_11"));
                return;
            }

            Hashtable obj = new Hashtable();
                obj.Add("name", reName_str);

            Param = JsonMapper.Serialize(obj);
            // renamePending is not set here, so the notification and failure handlers change
            // nothing specific to this button.
            ItemMgr.Instance.buyitem_use_Request(1, 12001, 1, Param);
            // Turns off the collider so the click cannot repeat at once; Update's isEnabled turns it
            // back on while the typed name is valid.
            BuyAndUseButton.collider.enabled = false;
        }
        else
        {
            string errorCont = I18N.T("item_error_001");

            string errorSt = string.Format(I18N.T("prompt_info_48"), errorCont);
            UIMgr.Instance.PopupDialog((UIMgr.PopupReturnCallback)null, I18N.T("alliance_administration_11_1"), I18N.T("research_16"), errorSt);
        }

    }

    void CloseButtonFunc(GameObject ob)
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs every frame: empty or mismatching input disables both buttons and shows the cross
    /// sprite.
    /// </summary>
    void Update()
    {
        reName_str = ReNameInput.value;
        // A mismatching name or an empty one is refused; either way both buttons are disabled for
        // this frame.
        if (UIUsefulTool.mismatching(reName_str) || reName_str == string.Empty)
        {
            SureSp.spriteName = SureIsNo;
            UseButton.isEnabled = false;
            BuyAndUseButton.isEnabled = false;
        }
        else
        {
            SureSp.spriteName = SureIsOk;
            UseButton.isEnabled = !renamePending;
            BuyAndUseButton.isEnabled = true;
            // Only UseButton's default color is reset here; BuyAndUseButton keeps whatever color
            // it has.
            UseButton.defaultColor = Color.white;
        }

    }
}
