/*
 * Popup that relocates the player's castle to the map tile under the camera, either by consuming a
 * teleport item or by casting a skill. fillContent reads a Vctor2 from the open data, where x is
 * the state and y the type, and the two together pick the item id. InitFields then shows either
 * the choice panel (state 2) or the item panel. The item panel builds, in chain, the title, the
 * castle picker, the target coordinates and the item card. It then binds the move button to one of
 * three handlers: use an owned item, buy and use one, or open the recharge page, depending on bag
 * count and gold. The selected castle GUID and the camera's lx/ly are serialized into the use
 * request.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using LitJson;

public class UIMoveCastel : UIBase {

	private int m_prop_count = 0;//有几个道具
	private int m_prop_mass_count = 0;//有几个行宫道具
	/// <summary>
	/// State 1 forces item 13101 and hides the castle picker, state 2 shows the choice panel first,
	/// and any other value goes straight to the item panel.
	/// </summary>
	private int m_State = 0;
	private int m_Type = 0;   //0为传送道具 1为集结战士
	private GameObject m_ChoicePanel;//选择面板
	private GameObject m_PropPanel;  //道具面板
	private Transform m_Info; //移动提示
	private Transform m_Citys;//选择主城
	private UIButton m_Btn_move;
	private UILabel m_lbl_Move;  // 目标文字
	private GameObject m_lbl_count;  //消耗的道具  或  元宝
	private readonly string UIAssetName = "MoveCastelUI";
	/// <summary>
	/// This id drives the bag count, config lookup, shop price and use request. fillContent
	/// replaces it for type 1, and InitFields replaces it again for state 1, so state 1 wins over
	/// type.
	/// </summary>
	private uint m_prop_id = 13002;   //驻扎的时候传送道具   驻扎为  行宫道具
	private uint m_prop_id_mass = 13003;
	/// <summary>
	/// Starts as the current castle's GUID; choice overwrites it when a picker toggle turns on.
	/// </summary>
	private uint m_curcastel_id;//当前选择城堡ID
	/// <summary>
	/// City0..City2 are kept in order, so slot i shows CastlesInfo[i] in Init_City.
	/// </summary>
	private List<Transform> m_city_list = new List<Transform>();
	
	public UIMoveCastel()
	{
	}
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
	}
	protected override void fillContent()
	{
		Vctor2 temp = new Vctor2();
		// The open data must be a Vctor2, or this cast throws.
		temp = (Vctor2)m_Data;
		m_State = temp.x;
		m_Type = temp.y;
		// Set before InitFields, which may still switch to 13101 when the state is 1.
		if (m_Type == 1)
			m_prop_id = m_prop_id_mass;
		InitFields();
	}
	protected override void handleLanguage()
	{
	}
	protected override void removeEventListener()
	{
	}
	protected override void afterFillContent()
	{
	}
	public override void Dispose()
	{
		base.Dispose();
	}
	private void InitFields()
	{
		if(m_State==1){
			m_prop_id = 13101;
		}
		this.setButtonClickEvent(getChild("bg0").GetComponent<UIButton>(), this, "OnClosePanel");

		m_ChoicePanel = getChild("ChoicePanel").gameObject;
		m_PropPanel = getChild("PropPanel").gameObject;
		if(m_State == 2)
			InitChoice();
		else
			InitProp();
	}

	public override void ClickReturnBack()
	{
		OnClosePanel(null);
	}


	private void InitChoice(){
		// Shorter background for the two-button layout; taking the item path later resets it to
		// 500 or 620.
		this.getChild("bg0/BG").GetComponent<UISprite>().height = 319;
		m_ChoicePanel.SetActive(true);
		m_PropPanel.SetActive(false);
		m_ChoicePanel.transform.FindChild("Btn_Prop/Label").GetComponent<UILabel>().text = I18N.T("item_info_1");
		m_ChoicePanel.transform.FindChild("Btn_Magic/Label").GetComponent<UILabel>().text = I18N.T("btn_city_10");
		m_ChoicePanel.transform.FindChild("Label").GetComponent<UILabel>().text = I18N.T("move_10");
		m_ChoicePanel.transform.FindChild("lbl_Title").GetComponent<UILabel>().text = I18N.T("move_9");
		// Btn_Prop swaps to the item panel in place, and Btn_Magic sends the skill request
		// directly.
		setButtonClickEvent(m_ChoicePanel.transform.FindChild("Btn_Prop").GetComponent<UIButton>(), this, "Open_PropPanel");
		setButtonClickEvent(m_ChoicePanel.transform.FindChild("Btn_Magic").GetComponent<UIButton>(), this, "Magic_Move");
	}

	private void InitProp(){
		m_ChoicePanel.SetActive(false);
		m_PropPanel.SetActive(true);

		m_Info = m_PropPanel.transform.FindChild("Info");
		m_Citys = m_PropPanel.transform.FindChild("Citys");

		m_city_list.Add(m_Citys.FindChild("City0"));
		m_city_list.Add(m_Citys.FindChild("City1"));
		m_city_list.Add(m_Citys.FindChild("City2"));
		// All slots start hidden; Init_City reveals one slot per owned castle.
		m_city_list[0].gameObject.SetActive(false);
		m_city_list[1].gameObject.SetActive(false);
		m_city_list[2].gameObject.SetActive(false);
		m_Btn_move = m_Info.FindChild("Btn_move").GetComponent<UIButton>();
		m_lbl_count = m_Btn_move.transform.FindChild("lbl_count").gameObject;
		m_lbl_Move = m_Btn_move.transform.FindChild("Label").GetComponent<UILabel>();
		// Init_Titel runs Init_City, which runs Init_info, so this one call builds the whole item
		// panel.
		Init_Titel();
	}

	//标题问题
	private void Init_Titel(){
		m_PropPanel.transform.FindChild("lbl_Title").GetComponent<UILabel>().text =string.Format(I18N.T("move_1"),DataMgr.Instance.UserData.KingName);
		Init_City();
	}

	//城市选择
	private void Init_City(){
		m_curcastel_id  = DataMgr.Instance.GetCurCastleInfo().GUID;
		// The picker appears only with more than one castle and a state other than 1; otherwise
		// the info block moves up to y=127 and the background is 500 tall.
		if(m_State != 1 && DataMgr.Instance.CastlesInfo.Count > 1)
			{
				// With two castles, slots 0 and 1 sit side by side at x = -72 and 72; with three,
				// the prefab positions stay.
				if(DataMgr.Instance.CastlesInfo.Count == 2)
				{
					m_city_list[0].localPosition = new Vector3(-72,86,0);
					m_city_list[1].localPosition = new Vector3(72,86,0);
				}

				for (int i = 0; i < DataMgr.Instance.CastlesInfo.Count;i++)
				{
					m_city_list[i].gameObject.SetActive(true);
					setToggleValueChangeEvent(m_city_list[i].GetComponent<UIToggle>(), this, "choice", m_city_list[i].gameObject);
					if(DataMgr.Instance.CastlesInfo[i].GUID == m_curcastel_id )
					{
						// Pre-checks the toggle matching the initial m_curcastel_id, so the shown
						// selection and the sent id agree.
						m_city_list[i].GetComponent<UIToggle>().startsActive = true;
					}
					// Castles with a nonzero State get a disabled toggle and a blackened picture,
					// so they cannot be chosen.
					if((int)DataMgr.Instance.CastlesInfo[i].State !=0)
					{
						m_city_list[i].GetComponent<UIToggle>().enabled = false;
						m_city_list[i].GetComponent<UIToggle>().activeSprite.gameObject.SetActive(false);
						m_city_list[i].FindChild("spr_CityPic").GetComponent<UISprite>().color = Color.black;
					}
					m_city_list[i].FindChild("lbl_CityLv").GetComponent<UILabel>().text = DataMgr.Instance.CastlesInfo[i].Level.ToString();
					m_city_list[i].FindChild("spr_CityPic").GetComponent<UISprite>().spriteName =  ConfigMgr.Instance.getValue(DataMgr.Instance.CastlesInfo[i].Level, "icon", "city_level");
					m_city_list[i].FindChild("lbl_CityName").GetComponent<UILabel>().text = DataMgr.Instance.CastlesInfo[i].Name;
					// The slot is renamed to the castle GUID so choice can parse the id back from
					// the GameObject.
					m_city_list[i].name = DataMgr.Instance.CastlesInfo[i].GUID.ToString() ;
				}
				getChild("bg0/BG").GetComponent<UISprite>().height = 620;

			}
			else
			{
				m_Info.localPosition = new Vector3(0,127,0);
				getChild("bg0/BG").GetComponent<UISprite>().height = 500;
			}

		Init_info();
	}

	//提示信息
	private void Init_info(){
		string coord;
		// The target is the tile at the camera's lx/ly, shown with the current kingdom id.
		coord = string.Format("K:{0}  X:{1}  Y:{2}",DataMgr.CKingID,KindomSceneMgr.Instance.m_CameraDrag.lx,KindomSceneMgr.Instance.m_CameraDrag.ly);
		m_Info.FindChild("PosBg/lbl_Pos1").GetComponent<UILabel>().text = I18N.T("move_3");
		m_Info.FindChild("PosBg/lbl_Pos").GetComponent<UILabel>().text = coord;
		m_Info.FindChild("PosBg/lbl_Gain").GetComponent<UILabel>().text = string.Format(I18N.T("move_4"),I18N.T("map_3"));
		m_Info.FindChild("PosBg/lbl_time").gameObject.SetActive(false);
		m_Info.FindChild("ItemPic/lbl_count").GetComponent<UILabel>().text = string.Format(I18N.T("move_6"),ItemMgr.Instance.GetHaveCountByItemID_Bag(m_prop_id));
		Dictionary<string, string> prop_dic = new Dictionary<string, string>();
		// Reads the item's item_bag config row, which supplies the name key, icon, rarity and
		// description used below.
		prop_dic = ConfigMgr.Instance.getLine((int)m_prop_id,"item_bag");
		m_PropPanel.transform.FindChild("lbl_Content").GetComponent<UILabel>().text = string.Format(I18N.T("move_2"),I18N.T(prop_dic["key_name"]));
		getElement<UISprite>(m_Info, "ItemPic").spriteName =  (prop_dic["icon"]);
		getElement<UISprite>(m_Info, "ItemPic/ItemPic_box").spriteName = Utils.GetQ(prop_dic["rare"]);
		Utils.CreateItemCount(getElement<UISprite>(m_Info, "ItemPic/ItemPic_box"), prop_dic);
		m_Info.FindChild("lbl_des").GetComponent<UILabel>().text = I18N.T(prop_dic["key_description"]);
		//有道具
		if(ItemMgr.Instance.GetHaveCountByItemID_Bag(m_prop_id) > 0){
			m_lbl_Move.transform.localPosition = Vector3.zero;
			m_lbl_Move.text =I18N.T("move_8");
			m_lbl_count.SetActive(false);
			setButtonClickEvent(m_Btn_move, this, "OnMoveCity");
		}else//没有道具
		{
			m_Btn_move.transform.GetComponent<UISprite>().spriteName = "Btn_Yellow_3";
			// Raises the label by 9.7 units (0.97 × 10) while the cost label is shown.
			m_lbl_Move.transform.localPosition = new Vector3(0, 0.97f*10, 0);
			m_lbl_Move.text = I18N.T("btn_buyandsue");
			UILabel cost = m_Btn_move.transform.FindChild("lbl_count").GetComponent<UILabel>();
			cost.gameObject.SetActive(true);
			// The price comes from the item_shop table as text; int.Parse throws if it is not an
			// integer.
			int pricegold =int.Parse(FGetTableValue.Get_item_shop_Str(m_prop_id, "pricegold"));
			// Equal gold counts as enough: with 500 gold and a price of 500, the button buys.
			if (DataMgr.Instance.UserData.Gold >= pricegold)
			{
				cost.text = string.Format("{0:N0}", pricegold);
				this.setButtonClickEvent(m_Btn_move, this, "BuyButtonOnCallback");
			}
			else
			{
				// The NGUI color tag [FF6640]…[-] tints the price when gold is short.
				cost.text = string.Format("[FF6640]{0:N0}[-]", pricegold);
				this.setButtonClickEvent(m_Btn_move, this, "NotEnoughGold");
			}
		}
	}
	private void choice(GameObject go){
		UIToggle tempToggle = go.GetComponent<UIToggle>();
		// The toggle event fires on both check and uncheck, and only a check updates the id, so
		// unchecking keeps the last choice.
		if(tempToggle.value)
		{
			m_curcastel_id = uint.Parse(go.name);
		}
	}
	//打开道具面板
	private void Open_PropPanel(GameObject go){
		InitProp();
	}
	//使用行宫
	private void Magic_Move(GameObject go){
		// Casts skill 10029 from the current castle at the camera tile; unlike the item paths,
		// this does not close the panel.
		NetMgr.Instance.UINetMagicMsg.Skill_release_Request(10029, DataMgr.CCastleGuid, KindomSceneMgr.Instance.m_CameraDrag.lx, KindomSceneMgr.Instance.m_CameraDrag.ly);
	}
	//使用道具
	private void OnMoveCity(GameObject go)
	{
		// AttainItemLv gates use; when it fails, a dialog shows and the panel stays open.
		if (ItemMgr.Instance.AttainItemLv(m_prop_id))
		{
			// The payload has keys k (kingdom from CSPointInfo), x and y (camera tile) and id
			// (chosen castle GUID), serialized to JSON for the item request.
			Hashtable hs = new Hashtable();
			hs.Add("k", DataMgr.Instance.CSPointInfo.kingid);
			hs.Add("x", KindomSceneMgr.Instance.m_CameraDrag.lx);
			hs.Add("y", KindomSceneMgr.Instance.m_CameraDrag.ly);
			hs.Add("id", m_curcastel_id);
			string info = JsonMapper.Serialize(hs);
			ItemMgr.Instance.UseItem_Request(m_prop_id, 1, info);
			Close();
		}
		else
			UIMgr.Instance.PopupDialog(null, new string[] { I18N.T("alliance_administration_11_1"), I18N.T("research_16"), string.Format(I18N.T("prompt_info_48"), I18N.T("item_error_001")) });

	}
	//直接购买道具传送
	private void BuyButtonOnCallback(GameObject go)
	{
		if(ItemMgr.Instance.AttainItemLv(m_prop_id)){
			Hashtable hs = new Hashtable();
			hs.Add("k", DataMgr.Instance.CSPointInfo.kingid);
			hs.Add("x", KindomSceneMgr.Instance.m_CameraDrag.lx);
			hs.Add("y", KindomSceneMgr.Instance.m_CameraDrag.ly);
			hs.Add("id",m_curcastel_id);
			string info = JsonMapper.Serialize(hs);
			// Sends the same payload as OnMoveCity, but through the buy-and-use request with count
			// 1.
			ItemMgr.Instance.buyitem_use_Request(1, m_prop_id, 1, info);
			Close();
		}else
			UIMgr.Instance.PopupDialog(null, new string[] { I18N.T("alliance_administration_11_1"), I18N.T("research_16"), string.Format(I18N.T("prompt_info_48"), I18N.T("item_error_001")) });
	}

	// 跳转充值
	private void NotEnoughGold(GameObject go)
	{
		UIMgr.Instance.Open_UI_first_chargepacks_pop();
	}

	private void Kick_OnCallback(int ret)
	{
		// Logs only for ret 1; the panel closes either way.
		if (ret == 1)
		{
			Log.E("前往充值");
		}
		Close();
	}

	private void OnClosePanel(GameObject go)
	{
		Close();
	}

	private void Release_10029_Success(CoreEvent<bool> e)
	{
		// The effect is turned off, moved to the panel and turned on again, so its enable runs
		// again at the new spot before the panel closes.
		KindomSceneMgr.Instance.mUI_effect[KindomSceneMgr.Instance.AssetName9].SetActive(false);
		KindomSceneMgr.Instance.mUI_effect[KindomSceneMgr.Instance.AssetName9].transform.position = this.m_PropPanel.transform.position;
		KindomSceneMgr.Instance.mUI_effect[KindomSceneMgr.Instance.AssetName9].SetActive(true);

		Close();
	}
}
