/*
 * Renames the player by using item 12001 from the bag, or by buying and using it in one request.
 * Open loads the prefab, and fillContent runs OnInit, which binds the widgets, fills the labels
 * from the item_bag row for 12001 and wires the buttons and the input. Each edit of the input
 * copies its text into reName_str and turns both buttons on or off. A button press checks the
 * name's byte length, sends it as JSON with the request and disables that button. A type 5 rename
 * notice turns the use button back on and closes the screen.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Rename screen that uses item 12001, or buys and uses it, to change the player's name.
/// </summary>
public class UIUseItemReName : UIBase
{
    private readonly string UIAssetName = "PalyerReNameUI2";
	UISprite IconSp;
	UILabel PlayerName;
	UIInput ReNameInput;
	
	UISprite ItemIcon;
	UILabel ItemName;
	UILabel ItemInfo;
	UILabel ItemNum;
	
	UIButton UseButton;
	UIButton BuyAndUseButton;
	GameObject CloseButton;
	
	
	UISprite SureSp;
	
	/// <summary>
	/// Sprite names shown on SureSp: the first for an accepted name, the second for a rejected one.
	/// </summary>
	string SureIsOk = "pro_gou";
	string SureIsNo = "pro_cha";
	/// <summary>
	/// Holds the latest input text; both button handlers read it, so before any edit it is empty
	/// and a press fails the length check (0 bytes is below 3).
	/// </summary>
	string reName_str = string.Empty;
	
	/// <summary>
	/// Rebuilt on every press from reName_str and passed as the request's parameter string.
	/// </summary>
	string Param =string.Empty;
	
	UILabel lbl_GoldNum;
    /// <summary>
    /// Characters listed as not allowed in names; nothing in this class reads this array.
    /// </summary>
    char[] ileages = new char[]{'\"','\\',':','/'}; // 非法字符  

    UILabel renameTitle;
    UILabel nameBG;
    UILabel InputLable;
    UILabel haveCount_bg;

    UILabel UseButton_Lable;
    UILabel BuyAndUseButton_Lable;

    /// <summary>
    /// The prefab is requested from ui.ab by name; onLoadRes only hands the loaded objects to the
    /// base class.
    /// </summary>
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void onLoadRes(System.Collections.Generic.List<GameObject> gos)
    {
        base.onLoadRes(gos);
    }

    protected override void addEventListener()
    {
       EventSysteam.AttributeNotify_Rename += AttributeNotify_RenameFunc;
    }

    protected override void fillContent()
    {
        OnInit();
    }

    protected override void handleLanguage()
    {
        
    }

    /// <summary>
    /// Matches the subscription in addEventListener, so a closed screen stops receiving rename
    /// notices.
    /// </summary>
    protected override void removeEventListener()
    {
        EventSysteam.AttributeNotify_Rename -= AttributeNotify_RenameFunc;
    }

    protected override void afterFillContent()
    {
        
    }

    public override void Dispose()
    {
        base.Dispose();
    }

    void OnInit()
    {
        // BindObject must run first, since every line below uses the fields it sets.
        BindObject();
        renameTitle.text = I18N.T("item_12001");
        nameBG.text = I18N.T("change_name_8");
        InputLable.text = I18N.T("change_name_10");
        haveCount_bg.text = I18N.T("army_details_9");
        UseButton_Lable.text = I18N.T("item_info_8");
        BuyAndUseButton_Lable.text = I18N.T("btn_buyandsue");
        UIEventListener.Get(UseButton.gameObject).onClick = UesButtonFunc;
        UIEventListener.Get(BuyAndUseButton.gameObject).onClick = BuyAndUesButtonFunc;
        UIEventListener.Get(CloseButton).onClick = CloseButtonFunc;
       
     
        //Item
        ItemIcon.spriteName = ConfigMgr.Instance.getTable("item_bag")["12001"]["icon"];
        string params1 = ConfigMgr.Instance.getTable("item_bag")["12001"]["key_name"];
        ItemName.text = I18N.T(params1);
        string params2 = ConfigMgr.Instance.getTable("item_bag")["12001"]["key_description"];
        ItemInfo.text = I18N.T(params2);
        // Shows how many of item 12001 are in the bag.
        ItemNum.text = ItemMgr.Instance.GetHaveCountByItemID_Bag(12001).ToString();
        PlayerName.text = DataMgr.Instance.UserData.UserName; 		
		UILabel lbl_lv = getElement<UILabel>("TopInfo/IconGroup/lv_Label");
		lbl_lv.text = DataMgr.Instance.UserData.Level.ToString();
        // Only the use button shows at start; the buy-and-use button stays hidden.
        BuyAndUseButton.gameObject.SetActive(false);
        UseButton.gameObject.SetActive(true);

      // The handler runs on every change of the text, not only on submit.
      ReNameInput.onChange.Add(new EventDelegate(ReNameInputValue));
    }

    public override void ClickReturnBack()
    {
        CloseButtonFunc(null);
    }

    /// <summary>
    /// Looks up each widget by its path in the loaded prefab.
    /// </summary>
    void BindObject()
    {
        IconSp = getElement<UISprite>("TopInfo/IconGroup/headIcon");
        PlayerName = getElement<UILabel>("TopInfo/ReNameInfo/HeroName");
        ReNameInput = getElement<UIInput>("TopInfo/ReNameInfo/Input");

        ItemIcon = getElement<UISprite>("BottomInfo/IconGroup/Icon");
        ItemName = getElement<UILabel>("BottomInfo/IconGroup/ItemName");
        ItemInfo = getElement<UILabel>("BottomInfo/IconGroup/ItemInfo");
        ItemNum = getElement<UILabel>("BottomInfo/IconGroup/Havecount");
       
        UseButton = getElement<UIButton>("UseButton");
        BuyAndUseButton = getElement<UIButton>("BuyButton");
        //  Close
        CloseButton = getElement<Transform>("Bg").gameObject;

       

        SureSp = getElement<UISprite>("TopInfo/ReNameInfo/sure");

        lbl_GoldNum = getElement<UILabel>("BuyButton/lbl_GoldNum");

        renameTitle = getElement<UILabel>("temp_BG/PosName");
        nameBG = getElement<UILabel>("TopInfo/ReNameInfo/Label_bg");
        InputLable = getElement<UILabel>("TopInfo/ReNameInfo/Input/Label");
        haveCount_bg = getElement<UILabel>("BottomInfo/IconGroup/Label_bg");
        UseButton_Lable = getElement<UILabel>("UseButton/lbl_Name");
        BuyAndUseButton_Lable = getElement<UILabel>("BuyButton/lbl_Name");
    }

    /// <summary>
    /// CityID and NewName are not read; only the notice type decides what happens.
    /// </summary>
    void AttributeNotify_RenameFunc(int type,uint CityID,string NewName)
    {
       // Only type 5 rename notices reopen the button and close the screen; other types are
       // ignored.
       if(type == 5)
       {
         UseButton.isEnabled = true;
         CloseButtonFunc(CloseButton);
       }
    }
	
	 void UesButtonFunc(GameObject ob)
    {
     // AttainItemLv(12001) gates the request; when it returns false, a three-text popup dialog is
     // shown instead.
     if (ItemMgr.Instance.AttainItemLv(12001))
     {
	 	 
         // Length is measured in UTF-8 bytes, not characters, so 3 to 21 bytes may be as few as 7
         // three-byte characters.
         int strlength = System.Text.Encoding.UTF8.GetBytes(reName_str).Length;
         // "abc" is 3 bytes and passes; "ab" is 2 bytes and shows the change_name_11 notice.
         if(strlength < 3 || strlength > 21)
         {
			 UIMgr.Instance.AddMainUINotify(I18N.T("change_name_11"));
             return;
         }
         Hashtable tmpHash = new Hashtable();
         tmpHash.Add("name", reName_str);
         // The new name is sent as JSON, e.g. {"name":"abc"}.
         Param = JsonMapper.Serialize(tmpHash);

         // Requests one use of item 12001 with the JSON name as its parameter.
         ItemMgr.Instance.UseItem_Request(12001,1, Param);
		 // Disabled until the rename notice arrives, so the request is not sent twice.
		 UseButton.isEnabled = false;  
		
     }
       
     else
     {
         UIMgr.Instance.PopupDialog(null, new string[] {I18N.T("alliance_administration_11_1"),I18N.T("research_16"), string.Format(I18N.T("prompt_info_48"), I18N.T("item_error_001")) });
     }
       
    }
	
	 /// <summary>
	 /// Runs the same checks as UesButtonFunc but sends buyitem_use_Request, so the item is bought
	 /// and used in one request.
	 /// </summary>
	 void BuyAndUesButtonFunc(GameObject ob)
    {
     if (ItemMgr.Instance.AttainItemLv(12001))
     {
         int strlength = System.Text.Encoding.UTF8.GetBytes(reName_str).Length;
         if(strlength < 3 || strlength > 21)
         {
		 	 UIMgr.Instance.AddMainUINotify(I18N.T("change_name_11"));
             return;
         }
		 
         Hashtable tmpHash = new Hashtable();
         tmpHash.Add("name", reName_str);
		 
         Param = JsonMapper.Serialize(tmpHash);
         ItemMgr.Instance.buyitem_use_Request(1,12001, 1, Param);
		 // The type 5 notice re-enables only the use button, but it also closes the screen.
		 BuyAndUseButton.isEnabled = false;
     }
        
     else
     {
         UIMgr.Instance.PopupDialog(null, new string[] {I18N.T("alliance_administration_11_1"),I18N.T("research_16"), string.Format(I18N.T("prompt_info_48"), I18N.T("item_error_001")) });
     }

    }
	
    /// <summary>
    /// Reached from Bg taps, from ClickReturnBack and from a type 5 rename notice.
    /// </summary>
    void CloseButtonFunc(GameObject ob)
    {
        Close();
    }

    void ReNameInputValue()
    {
        reName_str = ReNameInput.value;
       
	    // Empty text or text failing UIUsefulTool.mismatching shows the cross mark and disables
	    // both buttons.
	    if (UIUsefulTool.mismatching(reName_str) || reName_str == string.Empty)
        {
            SureSp.spriteName = SureIsNo;
            UseButton.isEnabled = false;
            BuyAndUseButton.isEnabled = false;
        }
        else
        {
            SureSp.spriteName = SureIsOk;
           
			
            UseButton.isEnabled = true;
            BuyAndUseButton.isEnabled = true;
			 // Only the use button has its default colour reset to white.
			 UseButton.defaultColor = Color.white;
        }
    }
}
