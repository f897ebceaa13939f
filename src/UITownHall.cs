/*
 * Drives the town hall window. Two tabs switch between a city info view and a building info view,
 * alongside a gold display and a secondary property popup. fillContent looks up the widgets, sets
 * localized text and wires handlers, then requests magic info from TownHallMgr. Each tab's content
 * is built only on its first selection, tracked by CityInfoIsCreat and BuildInfoIsCreat. Clicking
 * a city info element fills the popup with the TownHallMgr group that matches the element's
 * TypeStr, and the back action closes the innermost open layer first.
 */
using UnityEngine;

using proto;

public class UITownHall : UIBase {

    private UIButton Btn_return;

    private UIToggle Top_CityInfoTab;
    private UIToggle Top_BuildInfoTab;

    private TownCityViewItem m_TownCityViewItem;
    private GameObject CityInfoView;
    private GameObject BuildInfoView;
    private BuildInfoView m_BuildInfoView;

    private CommonAnomalyheightWidget SecondUI_property;
    private UIButton SecondUICloseButton;

    private UIPanel cityScre;
    private UIPanel buildScre;

    private UIButton RenameButton;
    private GameObject RenameUI;

    private UILabel Title;
    private UILabel leftTabLable;
    private UILabel rightTabLable;
    private UILabel leftTabLable_e;
    private UILabel rightTabLable_e;
    private UILabel neiCheng;
    private UILabel waiCheng;
    private UILabel SecUITitle;
    private UILabel goldLabel;

    /// <summary>
    /// Set once the matching tab's content is created, so each tab is built only on its first
    /// selection.
    /// </summary>
    private bool CityInfoIsCreat;
    private bool BuildInfoIsCreat;


    private readonly string UIAssetName = "TownHallUI";

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata,data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }



    protected override void addEventListener() {
        EventSysteam.UpdateUserGold += ShowGold;
    }

    protected override void fillContent() {
        InitPage();
        // Magic info is requested from TownHallMgr after the page widgets are set up.
        TownHallMgr.Instance.c2s_self_release_magic_Info_request();
    }

    protected override void removeEventListener() {
        EventSysteam.UpdateUserGold -= ShowGold;
    }

    /// <summary>
    /// Hides the property popup; this handler is bound to the popup's own close button.
    /// </summary>
    private void Close(GameObject ob) {
        SecondUI_property.gameObject.SetActive(false);
    }
    private void InitPage(){

		SecondUI_property = getElement<CommonAnomalyheightWidget> ("SecondUI_property");
		SecondUICloseButton = getElement<UIButton> ("SecondUI_property/Top/Btn_Return");

        BtnCharge = getElement<UIButton>("Top/Btn_Charge");
		// The property popup starts hidden and opens only from an element click.
		SecondUI_property.gameObject.SetActive (false);
		Btn_return = getElement<UIButton> ("Top/Btn_Return");
		setButtonClickEvent (Btn_return, this, "Btn_CloseUIPanel");

		Top_CityInfoTab = getElement<UIToggle> ("TabGroup/Top/Btn_a");
		Top_BuildInfoTab = getElement<UIToggle> ("TabGroup/Top/Btn_b");

		//CityViewItem
		m_TownCityViewItem = getElement<TownCityViewItem> ("CityInfoView/CityViewItem");
		// Fills the city view item with the castle data held by TownHallMgr.
		m_TownCityViewItem.SetInfo (TownHallMgr.Instance.Castle);

        //Create CityView
        CityInfoView = getChild("CityInfoView").gameObject;

		//Create BuildScrollView
        BuildInfoView = getChild("BuildScrollView/BuildInfoView").gameObject;

        //UIPanel
        cityScre = getElement<UIPanel>("CityInfoView");
        buildScre = getElement<UIPanel>("BuildScrollView");

        //国内城外
        neiCheng = getElement<UILabel>("BuildScrollView/BuildInfoView/TopPart/Label");
        waiCheng = getElement<UILabel>("BuildScrollView/BuildInfoView/ButtonPart/top_bg/Label");
        neiCheng.text = I18N.T("city_info_12");
        waiCheng.text = I18N.T("city_info_13");

        //语言包
        SecUITitle = getElement<UILabel>("SecondUI_property/Top/Bg/TitleName");
        Title = getElement<UILabel>("Top/Bg/lbl_Title");
        leftTabLable = getElement<UILabel>("TabGroup/Top/Btn_a/Label");
        rightTabLable = getElement<UILabel>("TabGroup/Top/Btn_b/Label");
        leftTabLable_e = getElement<UILabel>("TabGroup/Top/Btn_a/Btn_All_enable/Label");
        rightTabLable_e = getElement<UILabel>("TabGroup/Top/Btn_b/Btn_All_enable/Label");

        SecUITitle.text = I18N.T("61");
        Title.text = I18N.T("61");
        leftTabLable.text = I18N.T("btn_city_management_9");
        leftTabLable_e.text = I18N.T("btn_city_management_9");
        rightTabLable.text = I18N.T("btn_city_management_10");
        rightTabLable_e.text = I18N.T("btn_city_management_10");

        goldLabel = getElement<UILabel>("Top/Btn_Charge/Label");//黄金数量

		// Both toggles share Top_ToggleChange and pass their own GameObject, so the handler can
		// tell them apart by name.
		setToggleValueChangeEvent(Top_CityInfoTab, this, "Top_ToggleChange", Top_CityInfoTab.gameObject);
		setToggleValueChangeEvent (Top_BuildInfoTab, this, "Top_ToggleChange", Top_BuildInfoTab.gameObject);
        UIEventListener.Get(SecondUICloseButton.gameObject).onClick = Close;
        // Shows the current gold at once; ShowGold ignores its argument.
        ShowGold(0);

    }

    public override void ClickReturnBack() {

        // Closes the rename dialog first, then the property popup, and only then the window. The
        // close handlers are invoked directly, the same way a click would run them.
        CityReNameUI renameUI = m_TownCityViewItem.GetComponent<TownCityViewItem>().RenameUI;
        if (renameUI.active)
        {
            GameObject ob = renameUI.GetComponent<CityReNameUI>().CloseButton;
            UIEventListener.Get(ob).onClick(ob);
        }
        else if (SecondUI_property.active)
        {
            UIEventListener.Get(SecondUICloseButton.gameObject).onClick(SecondUICloseButton.gameObject);
        }
        else
        {
            Btn_CloseUIPanel();
        }

    }
    #region functions

    //更新黄金显示
    private void ShowGold(int gold)
    {
        // Reads gold from DataMgr rather than from the event value. N0 adds group separators and
        // no decimals; for example, 1234567 shows as 1,234,567 under English formatting.
        goldLabel.text = string.Format("{0:N0}", DataMgr.Instance.UserData.Gold); 
    }

	public void Top_ToggleChange(GameObject go){
		// This handler also fires for the toggle being turned off; only the toggle whose value is
		// true acts.
		if (go.name == "Btn_a" && go.GetComponent<UIToggle>().value == true) {
			CityInfoView.SetActive (true);
			BuildInfoView.SetActive (false);
            if (CityInfoIsCreat==false) {
				CityInfoIsCreat = true;
				// Elements come from the CommonAnomalyheightWidget on the window's root object.
				// Each element's button and background both route to m_ElemeButtonFunc, and
				// Self_TabID records the element's index.
				CommonAnomalyheightWidget temp = m_uiData.UIGo.GetComponent<CommonAnomalyheightWidget> ();
                temp.StartCreatItem(TownHallMgr.Instance.InfoGroup);
				for (int i = 0; i < temp.Elemegroup.Count; i++) {
					temp.Elemegroup [i].Self_TabID = i;
					UIEventListener.Get (temp.Elemegroup [i].Button).onClick = m_ElemeButtonFunc;//button事件
					UIEventListener.Get (temp.Elemegroup [i].ElemeBG.gameObject).onClick = m_ElemeButtonFunc;//背景事件
				}
			}
            // The scroll position is reset each time a tab is shown.
            UpdateScrViwfunc(cityScre);

        } else if (go.name == "Btn_b" && go.GetComponent<UIToggle>().value == true) {
			CityInfoView.SetActive (false);
			BuildInfoView.SetActive (true);
            if (BuildInfoIsCreat == false) {
				BuildInfoIsCreat = true;
				m_BuildInfoView = BuildInfoView.GetComponent<BuildInfoView> ();
				m_BuildInfoView.InstContent ();
			}
            UpdateScrViwfunc(buildScre);

        }
	}

    private void UpdateScrViwfunc(UIPanel Scre) {

        // Position and clip offset are zeroed together so the panel returns to its start.
        Scre.transform.localPosition = Vector3.zero;
        Scre.clipOffset = Vector2.zero;
    }

    #region 按钮回调

    private void m_ElemeButtonFunc(GameObject ob) {
        // The clicked object is the element's button or background, so the element component is
        // read from its parent.
        CommonAnomalyheightEleme temp = ob.transform.parent.gameObject.GetComponent<CommonAnomalyheightEleme>();
		if (temp.TypeStr == "armyType") {
			SecondUI_property.gameObject.SetActive (true);
			// Old popup elements are destroyed before the group for this TypeStr is created. A
			// TypeStr that matches none of these branches leaves the popup unchanged.
			SecondUI_property.destroyEleme ();
			SecondUI_property.StartCreatItem (TownHallMgr.Instance.Second_armyInfoGroup);
		}
            
        if (temp.TypeStr == "res_food")
        {
            SecondUI_property.gameObject.SetActive (true);
			SecondUI_property.destroyEleme ();
            SecondUI_property.StartCreatItem(TownHallMgr.Instance.Second_foodInfoGroup);
        }
        if (temp.TypeStr == "res_wood"){
			SecondUI_property.gameObject.SetActive (true);
			SecondUI_property.destroyEleme ();
            SecondUI_property.StartCreatItem(TownHallMgr.Instance.Second_woodInfoGroup);
        }
        if (temp.TypeStr == "res_stone"){
			SecondUI_property.gameObject.SetActive (true);
			SecondUI_property.destroyEleme ();
            SecondUI_property.StartCreatItem(TownHallMgr.Instance.Second_stoneInfoGroup);
        }
        if (temp.TypeStr == "res_iron"){
			SecondUI_property.gameObject.SetActive (true);
			SecondUI_property.destroyEleme ();
            SecondUI_property.StartCreatItem(TownHallMgr.Instance.Second_ironInfoGroup);
        }
        if (temp.TypeStr == "res_silver"){
			SecondUI_property.gameObject.SetActive (true);
			SecondUI_property.destroyEleme ();
            SecondUI_property.StartCreatItem(TownHallMgr.Instance.Second_silverInfoGroup);
        }
        if (temp.TypeStr == "res_culture"){
			SecondUI_property.gameObject.SetActive (true);
			SecondUI_property.destroyEleme ();
            SecondUI_property.StartCreatItem(TownHallMgr.Instance.Second_cultureInfoGroup);
		}
	}
	#endregion

	#endregion

	#region 按钮回调事件

	public void Btn_CloseUIPanel(){
        Close();
  }

    #endregion

    /// <summary>
    /// Drops the widget references before the base disposal runs.
    /// </summary>
    public override void Dispose() {
		//语言包
		Title = null;
		SecUITitle = null;
		leftTabLable = null;
		rightTabLable = null;
		leftTabLable_e = null;
		rightTabLable_e = null;

		Btn_return = null;

		Top_CityInfoTab = null;
		Top_BuildInfoTab = null;

		m_TownCityViewItem = null;
		CityInfoView = null;
		BuildInfoView = null;
		m_BuildInfoView = null;

		SecondUI_property = null;
		SecondUICloseButton = null;

        cityScre = null;
        buildScre = null;

        RenameButton = null;
        RenameUI = null;

        neiCheng = null;
        waiCheng = null;
		base.Dispose ();
	}
}
