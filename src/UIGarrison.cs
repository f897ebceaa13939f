/*
 * Runs a two-tab window for one map zone, whose id arrives as the window data. The first tab asks
 * the game server for the zone's garrison. It lists the defender and then the stationed troops,
 * grouped by level with the highest level first. The second tab asks for the player's own troops
 * and builds one slider-and-input row per donatable troop type. Editing a row keeps every count
 * within the owned amount and the castle's march capacity, then updates the feats and capacity
 * totals and recomputes the march time. The donate button runs several checks and then sends that
 * time with the march request.
 */
using UnityEngine;
using System.Collections.Generic;
using proto.new_message;

public class UIGarrison : UIBase 
{
	/// <summary>
	/// Donate rows keyed by troop id, so a later rebuild reuses an existing row instead of
	/// instantiating a second one.
	/// </summary>
	Dictionary<string, GameObject> armsItem = new Dictionary<string, GameObject>();
	/// <summary>
	/// Maps each donate row's count label to its troop id; totals, feats, march time and the
	/// donation itself all get their counts by parsing these labels' text.
	/// </summary>
	Dictionary<UILabel, string> selectAmrs = new Dictionary<UILabel, string>();
	UITable _grid;
	UIGrid _grid2;
	UILabel _lbl;
	UILabel _lblTitle1;
    UILabel _lblTitle2;
	Transform _prefab;
	Transform _prefab2;
	Transform _prefab3;
	Transform _prefabTitle;
	UIToggle toggle1;
	UIToggle toggle2;
	Transform mid1;
	Transform mid2;
	UILabel marchTimer;
	UILabel featsNum;
	UILabel donateNum;
	
	/// <summary>
	/// Zone id copied from the window data in fillContent; SetInfo2 uses it to look up the zone's
	/// default defender troop.
	/// </summary>
	uint zone_id;
	

	private void Awake()
	{
		// Asset name that Open requests from the ui.ab bundle.
		anb = "GarrisonUI";
	}

	public override void ClickReturnBack()
	{
		CloseWindow();
	}
	
	protected override void fillContent()
	{
		// The window data must be a boxed uint, since unboxing any other numeric type throws.
		zone_id = (uint)m_Data;

		UIButton btn = getElement<UIButton>("Title/btn_Close");
		setButtonClickEvent(btn,this, "CloseWindow");
		
		_lbl = getElement<UILabel>("TITLE_BG/Lbl");
        _lblTitle1 = getElement<UILabel>("Title/lbl_Title");
        _lblTitle1.text = I18N.T("magic_net_20");
		toggle1 = getElement<UIToggle>("Toggle/btn_Bar");
		toggle2 = getElement<UIToggle>("Toggle/btn_Magic");
		getElement<UILabel>(toggle1.transform, "Label").text = I18N.T("magic_net_21");
		getElement<UILabel>(toggle2.transform, "Label").text = I18N.T("magic_net_22");
		getElement<UILabel>("Toggle/highLight/Label").text = I18N.T("magic_net_21");
		getElement<UILabel>("Toggle/highLight2/Label").text = I18N.T("magic_net_22");
		
		mid1 = getChild("Mid_1");
		mid2 = getChild("Mid_2");
		
		marchTimer = getElement<UILabel>(mid2,"Bottom/Btn/Lbl_time");
		UILabel btnSay = getElement<UILabel>(mid2,"Bottom/Btn/Lbl");
		btnSay.text =  I18N.T("magic_net_24");
		featsNum = getElement<UILabel>(mid2,"Bottom/Icon2/GameObject");
		donateNum = getElement<UILabel>(mid2,"Bottom/Icon/GameObject");
		
		_grid = getElement<UITable>(mid1,"ScrollView/Grid");
		_grid2 = getElement<UIGrid>(mid2,"ScrollView/Grid");

		_prefab = getChild(mid1,"Item");
		_prefab2 = getChild(mid2,"Item_2");
		_prefab3 = getChild(mid1,"Item2");
		_prefabTitle = getChild(mid1,"Mid_title");
		
		// The barracks total label stays hidden until GetBarracksData fills it.
		_lbl.transform.parent.gameObject.SetActive(false);
		
		// The garrison tab starts selected; the change handlers are attached only below, after
		// these values are set.
		toggle1.value = true;
		toggle2.value = false;
		
		
		UIButton btn2 = getElement<UIButton>(mid2,"Bottom/Btn");
		btn2.onClick.Add(new EventDelegate(DonateAmrs));
		
		

		// Both toggles share one handler, which reads both values to decide which tab is showing.
		toggle1.onChange.Add(new EventDelegate(this,"ToggleChanged"));
		toggle2.onChange.Add(new EventDelegate(this,"ToggleChanged"));
	}
	
	void DonateAmrs ()
	{
		// castle is set only in CreateDonateAmrs, so donating does nothing until the donate rows
		// have been built.
		if (castle == null) {
            return;
        }
		List<Army_Info> Alist = new List<Army_Info>();
		var enumerator = selectAmrs.GetEnumerator ();
		int sum = 0;
		// Rows whose label does not parse or holds zero are left out; sum totals the rest for the
		// capacity check.
		while (enumerator.MoveNext()) {
			int num;
			if (int.TryParse (enumerator.Current.Key.text, out num) && num > 0) {
				Army_Info ai = new Army_Info ();
				ai.AID = uint.Parse (enumerator.Current.Value);
				ai.ACount = num;
				Alist.Add (ai);
				sum += num;
			}
		}

		// The checks run in order (nothing selected, march queue full, total above capacity), and
		// each shows its own dialog and stops.
		if (Alist.Count == 0) {
			UIMgr.Instance.PopupDialog(null, I18N.T("alliance_administration_11_1"),I18N.T("research_16"),I18N.T("prompt_info_59"));
            return;
		}

		if (DataMgr.Instance.GetCurCastleInfo().GetTimeQueue(TimeQueueType.March).HasOverMaxNum())
        {
			UIMgr.Instance.PopupDialog(null, I18N.T("alliance_administration_11_1"),I18N.T("research_16"),I18N.T("prompt_info_60"));
            return;
        }

		if (sum > castle.MaxMarchCount) {
			UIMgr.Instance.PopupDialog(null, I18N.T("alliance_administration_11_1"),I18N.T("research_16"),I18N.T("prompt_info_61"));
			return;
		}

		// When Judge_Peace_Buff returns anything but -1 the player must confirm first, and only
		// choice 1 sends the march.
		if (UIUsefulTool.Judge_Peace_Buff() != -1) {
			UIMgr.Instance.PopupDialog((select)=>{
				if(select == 1) RealZoneArmyGo(Alist);
			}, I18N.T("alliance_administration_11_1"),I18N.T("research_btn_2"),I18N.T("research_16"),I18N.T("magic_prompt_4"));
		} else {
			RealZoneArmyGo(Alist);
		}
	}

	void RealZoneArmyGo(List<Army_Info> Alist)
	{
		// The march targets the grid point held in CSPointInfo, carries no hero, and uses the time
		// last stored by CalculateMarckTimer.
		marchinfo marchInfo = new marchinfo ();
		marchInfo.TargetX = DataMgr.Instance.CSPointInfo.GridX;
		marchInfo.TargetY = DataMgr.Instance.CSPointInfo.GridY;
		marchInfo.HeroID = 0;
		marchInfo.Alist = Alist;
		marchInfo.MType = march_Type.zone_army_go;
		DataMgr.CastleId = (int)castle.GUID;
		NetMgr.Instance.UINetKingdomMap.Send_march_Request(marchInfo, March_Time);

		CloseWindow ();
	}

	protected override void addEventListener()
	{
		// Event 204 triggers a rebuild of the donate rows.
		EventMgr.Instance.AddEventListener<bool>(204,GetTroopInfoDone);
	}

	protected override void removeEventListener()
	{
		EventMgr.Instance.RemoveEventListener<bool>(204,GetTroopInfoDone);
	}

	private void GetTroopInfoDone(CoreEvent<bool> e)
	{
		CreateDonateAmrs();
	}

	UserCastleInfo castle;
    int March_Time;
	void CreateDonateAmrs()
	{
		castle = DataMgr.Instance.GetCurCastleInfo();
		if (castle == null) {
            return;
        }
		var armsInfo = ConfigMgr.Instance.getTable("fight_arms");
		var donateInfo = ConfigMgr.Instance.getTable ("union_army_price");

		castle.SortTroops ();
		var troopsList = new List<string>( castle.Troops.Keys);
		int num = 0;
		for(int i =0; i < troopsList.Count; i++)
		{
			// A troop type is offered only if union_army_price lists it with a positive
			// conversion_id and the castle holds a non-zero normal count of it.
			if(!donateInfo.ContainsKey(troopsList[i]) || string.IsNullOrEmpty(donateInfo[troopsList[i]]["conversion_id"]) || int.Parse(donateInfo[troopsList[i]]["conversion_id"]) <= 0) continue;
			num = castle.GetTroopNormalNum (troopsList[i]);
			if(num == 0) continue;

			GameObject army = null;
			if(!armsItem.TryGetValue(troopsList[i], out army))
			{
				army = Instantiate(_prefab2.gameObject) as GameObject;
				army.name = troopsList[i];
				armsItem[troopsList[i]] = army;
			}
			if(!army) continue;
			
			UILabel lbl_name = army.transform.FindChild("Lbl_name").GetComponent<UILabel>();
            UISlider itemSlider = army.transform.FindChild("Slider").GetComponent<UISlider>();
            UIInput itemInput = army.transform.FindChild("Kuang2").GetComponent<UIInput>();
            UILabel itemNum = army.transform.FindChild("Kuang2/Num").GetComponent<UILabel>();
			UISprite icon = getElement<UISprite>(army.transform,"Icon_attack");
			// The count label becomes the key linking this row back to its troop id.
			selectAmrs [itemNum] = troopsList[i];
			icon.spriteName = armsInfo[troopsList[i]]["icon"];
			lbl_name.text = I18N.T(ConfigMgr.Instance.getValue(troopsList[i],"key_name","fight_arms"));  

			// selnum1 captures this troop's owned count for both handlers below.
			int selnum1 = num;
			// A reused row drops its previous handlers before this rebuild's pair is added.
			itemSlider.onChange.Clear ();
			itemInput.onChange.Clear ();
			// The slider is a fraction of the owned count: at 0.4 with 500 owned, 200 is written
			// into the input.
			itemSlider.onChange.Add (new EventDelegate (()=>{
				int value = UIUsefulTool.ConvertFloatToInt(itemSlider.value*selnum1);
				itemInput.value = value.ToString();
			}));
			// If the text does not parse, TryParse leaves value at 0 and the totals are still
			// refreshed with it.
			itemInput.onChange.Add(new EventDelegate(()=>{
				int value;
				if(int.TryParse(itemInput.value, out value))
				{
					// Clamps to the smallest of the typed value, the owned count and the march
					// capacity: with 500 owned and capacity 300, typing 400 gives 300 and sets the
					// slider to 0.6.
					value = value <= selnum1 ? (value <= castle.MaxMarchCount ? value : castle.MaxMarchCount) : (selnum1 <= castle.MaxMarchCount ? selnum1 : castle.MaxMarchCount);
					itemInput.value = value.ToString();
					itemSlider.value = value / (selnum1 * 1.0f);
				}
				ShowDonateInfo(value, selnum1, itemInput, itemSlider);
			}));

			army.SetActive(true);
			// Passing false keeps the row's local layout when it moves under the donate grid.
			army.transform.SetParent(_grid2.transform,false);	
		}

		_grid2.Reposition ();

        // With no donate rows, the space page is opened with the army_info_31 text instead.
        if (selectAmrs.Count <= 0)
        {
            DataMgr.Instance.whetherOpenSpacePage(0, "army_info_31", true, -35);
        }
	}

	private void ShowDonateInfo(int select, int selnum1, UIInput itemInput, UISlider itemSlider)
	{
		int feats = 0;
		int num = 0;
		var enumerator = selectAmrs.GetEnumerator ();
		// First pass totals every row's positive count, the row being edited included.
		while (enumerator.MoveNext()) {
			int num1;
			if(int.TryParse(enumerator.Current.Key.text, out num1) && num1 > 0)
			{
				num += num1;
			}
		}

		// Only the row being edited gives up the overflow: capacity 300, other rows 200 and this
		// row 150 give 350, so this row drops to 150 − 350 + 300 = 100.
		if(num > castle.MaxMarchCount)
		{
			select = select - num + castle.MaxMarchCount;
			itemInput.value = select.ToString();
			itemSlider.value = select / (selnum1 * 1.0f);
			num = castle.MaxMarchCount;
		}

		// Second pass rereads the labels and adds each row's count multiplied by its sell price
		// from union_army_price.
		var enumerator1 = selectAmrs.GetEnumerator ();
		while (enumerator1.MoveNext()) {
			int num1;
			if(int.TryParse(enumerator1.Current.Key.text, out num1) && num1 > 0)
			{
				feats += int.Parse(ConfigMgr.Instance.getValue(enumerator1.Current.Value, "sell", "union_army_price")) * num1;
			}
		}

		featsNum.text = string.Format("+{0:N0}",feats);
        // Placeholder {1} is the selected total and {0} the capacity, so the text reads
        // selected/capacity.
        donateNum.text = string.Format("{1:N0}/{0:N0}",castle.MaxMarchCount,num);
		CalculateMarckTimer ();
	}

	private void CalculateMarckTimer()
    {
        if (castle == null)
        {
            return;
        }

		// Only troop types with a positive count take part in the time calculation.
		List<uint> Alist = new List<uint>();
		var enumerator = selectAmrs.GetEnumerator ();
		while (enumerator.MoveNext()) {
			int num;
			if (int.TryParse (enumerator.Current.Key.text, out num) && num > 0) {
				Alist.Add (uint.Parse (enumerator.Current.Value));
			}
		}
        
        int speedGain = March_Time_Compute.Get_March_Speed_Gain(0,march_Type.league_army_go);
        // Time runs from the castle position to the CSPointInfo grid point, and the result is
        // shown and kept in March_Time for the march request.
        int sec = March_Time_Compute.Get_March_Speed_Time(speedGain,0,Alist,march_Type.league_army_go,castle.PosX,castle.PosY,DataMgr.Instance.CSPointInfo.GridX,DataMgr.Instance.CSPointInfo.GridY);
        
        marchTimer.text = UIUsefulTool.FormatTimeStr(sec);
        March_Time = sec;
    }

	void ToggleChanged()
	{
		mid1.gameObject.SetActive(toggle1.value);
		mid2.gameObject.SetActive(toggle2.value);

		// Selecting the garrison tab clears hasSend so the zone is fetched again, and opens the
		// popup page that RespZoneInfo closes.
		if (toggle1.value) 
		{
			hasSend = false;
			DataMgr.Instance.whetherOpenSpacePage(0, "magic_net_26", true, -150);
			UIMgr.Instance.Open(EUIPage.UI_Popup);
			SendRequest();
		}
		else if(toggle2.value)
		{
			// The donate tab closes the space page and requests the castle's troop list instead.
			DataMgr.Instance.CloseSpacePage();
			NetMgr.Instance.UINetCastleMsg.Send_ArmyInfo_Request(DataMgr.CCastleGuid,TimeQueueType.Troop);
		}
	}

	bool hasSend = false;
	void SendRequest()
	{
		// hasSend blocks a repeat request until ToggleChanged clears it.
		if(hasSend) return;
		hasSend = true;
		c2s_zone_army_info_request protoBuf = new c2s_zone_army_info_request();
		protoBuf.zone_id = (uint)m_Data;
		var data = Serialize.GetProtocolBuffer(protoBuf);
		NetMgr.Instance.SendMessageToGameSvr (2753, data, RespZoneInfo);
	}

	void RespZoneInfo(byte[] msg)
	{
		// The popup opened in ToggleChanged is closed whatever the outcome.
		UIMgr.Instance.Close(EUIPage.UI_Popup);
		var resp = Serialize.Gamelogic_Deserialize<s2c_zone_army_info_response>(msg);
		if(resp.error_code != 0)
		{
			UIMgr.Instance.PopupDialog(null,resp.error_code);
			return;
		}

		// A response for a different zone is ignored and the current rows stay.
		if(resp.zone_id == (uint)m_Data)
		{
			// Old rows are destroyed first so repeated fetches do not stack.
			DestroyAll();
            // The defender section is built when a defender exists or a recovery time is pending,
            // and it is added before the barracks sections.
            if ((resp.defend_army != null && resp.defend_army.Count > 0) || resp.recover_time > 0)
            {
				DataMgr.Instance.CloseSpacePage();
				CreateItems2(resp);
            }

            if (resp.army_list != null && resp.army_list.Count > 0)
            {
				DataMgr.Instance.CloseSpacePage();
				CreateItems(resp);
            }
            else
            {
                // With no stationed troops, mid1 is moved to y = 55.
                mid1.localPosition = new Vector3(mid1.localPosition.x, 55, mid1.localPosition.z);
			}	
		}
	}

	void DestroyAll()
	{	
		int count = _grid.transform.childCount;
		// Counts down from the last child so indices stay valid, destroying immediately so the
		// following Reposition no longer sees the rows.
		for (int i = count - 1; i >=0; i--) {
			DestroyImmediate(_grid.transform.GetChild(i).gameObject);
		}
		
		_grid.Reposition();
	}

	void DestroyAll2()
	{	
		int count = _grid2.transform.childCount;
		// Same backward, immediate removal as DestroyAll, applied to the donate grid.
		for (int i = count - 1; i >=0; i--) {
			DestroyImmediate(_grid2.transform.GetChild(i).gameObject);
		}
		
		_grid2.Reposition();
	}

	static int CompareLvDesc(uint a, uint b)
	{
		// Larger levels sort first: when a <= b it returns 1, placing a after b.
		return a <= b ? 1 : -1;
	}

	List<uint> GetArmsLvList(Dictionary<uint, List<ArmyInfo>> data)
	{
		List<uint> lvs = new List<uint>(data.Keys);
		
		lvs.Sort(
			delegate(uint a, uint b)
			{ 
			return CompareLvDesc(a,b); 
		});
		
		return lvs;
	}

	public Dictionary<uint, List<ArmyInfo>> GetBarracksData(s2c_zone_army_info_response resp)
	{
		Dictionary<uint, List<ArmyInfo>> group = new Dictionary<uint, List<ArmyInfo>>();
		
		int count = resp.army_list.Count;
		int all = 0;
		for (int i = 0; i < count; i++)
		{	
            all += resp.army_list[i].ACount;
			List<ArmyInfo> aList = null;
			// Each troop type is grouped under its fight_arms level, while all counts every
			// soldier for the total label.
			uint lv = uint.Parse(ConfigMgr.Instance.getValue(resp.army_list[i].AID, "lv", "fight_arms"));
			if (!group.TryGetValue(lv, out aList))
			{
				aList = new List<ArmyInfo>();
				group[lv] = aList;
			}			
			aList.Add(resp.army_list[i]);
		}


        // Shows the total against army_limit and reveals the label that fillContent hid.
        _lbl.text = I18N.T("magic_net_23") + ": " + all.ToPermil() + "/" + resp.army_limit.ToPermil();
        _lbl.transform.parent.gameObject.SetActive(true);
		return group;
	}

	void CreateItems(s2c_zone_army_info_response resp)
	{
		var data = GetBarracksData(resp);
		var lvs = GetArmsLvList(data);
		int max = lvs.Count;
		// One title row plus its troop rows per level, in the descending order from GetArmsLvList.
		for (int i = 0; i < max; i++)
		{
			CreateBarrackItem(lvs[i], data[lvs[i]]);
		}
		if(_grid)
		{
			_grid.Reposition();
		}
		_grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}

	void CreateItems2(s2c_zone_army_info_response resp)
	{
		GameObject item = Instantiate(_prefabTitle.gameObject) as GameObject;
		UIUsefulTool.SetGridChild(item, _grid.transform, true);
		_lblTitle2 = getElement<UILabel>(item.transform,"Lbl");
		_lblTitle2.text = I18N.T("magic_net_38");
		item = Instantiate(_prefab3.gameObject) as GameObject;
		UIUsefulTool.SetGridChild(item, _grid.transform, true);
		// Only the first defender entry is shown; an empty list passes null so SetInfo2 falls back
		// to the zone's configured troop.
		SetInfo2(item.transform, resp.defend_army.Count <= 0 ? null : resp.defend_army[0],resp.defend_limit, resp.recover_time);
		
		_grid.Reposition();
		_grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}
	
	void CreateBarrackItem(uint lv, List<ArmyInfo> barracksData)
	{
		GameObject title = Instantiate(_prefabTitle.gameObject) as GameObject;
		UIUsefulTool.SetGridChild(title, _grid.transform, true);
		_lblTitle2 = getElement<UILabel>(title.transform,"Lbl");
        // The title row shows the group's level through the union_156 format.
        _lblTitle2.text = string.Format(I18N.T("union_156"), lv);
		for (int i = 0; i < barracksData.Count; ++i)
		{
			GameObject go = Instantiate(_prefab.gameObject) as GameObject;
			if (!go) continue;
			UIUsefulTool.SetGridChild(go, _grid.transform, true);
			SetInfo(go.transform, barracksData[i]);
		}
	}

	void SetInfo(Transform item, ArmyInfo info)
	{
		UISprite iconName = getElement<UISprite>(item, "rt/Icon");
		iconName.spriteName = I18N.T(ConfigMgr.Instance.getValue(info.AID, "icon", "fight_arms"));
		UILabel nameLabel = getElement<UILabel>(item, "rt/Lbl_name");
		nameLabel.text = I18N.T(ConfigMgr.Instance.getValue(info.AID, "key_name", "fight_arms"));
		UILabel numLabel = getElement<UILabel>(item, "rt/Lbl_");
		numLabel.text = string.Format("{0}:{1:N0}",I18N.T("magic_net_25"),info.ACount);
	}
    void SetInfo2(Transform item, ArmyInfo info, long defendLimit, int recov)
	{
        UISprite iconName = getElement<UISprite>(item, "rt/Icon");
        uint id = 0;
        if (info != null)
        {
            id = info.AID;
        }
        else
        {
            // Without defender info, the troop id comes from the zone's army entry in
            // map_zone_node.
            id = uint.Parse(ConfigMgr.Instance.getValue(zone_id, "army", "map_zone_node"));
        }
		iconName.spriteName = I18N.T(ConfigMgr.Instance.getValue(id, "icon", "fight_arms"));
		UILabel nameLabel = getElement<UILabel>(item, "rt/Lbl_name");
        nameLabel.text = I18N.T(ConfigMgr.Instance.getValue(id, "key_name", "fight_arms"));
		UILabel numLabel = getElement<UILabel>(item, "rt/Lbl_num");
		if (info != null)
        {
            numLabel.text = info.ACount.ToPermil() + "/" + defendLimit.ToPermil();
        }
		else
        {
            // No defender means a count of 0 against the limit.
            numLabel.text = 0 + "/" + defendLimit.ToPermil();
        }
        UILabel numLabel2 = getElement<UILabel>(item, "rt/Lbl_");
        // A recovery time below 1 shows the full-limit text; otherwise the remaining recovery time
        // is shown.
        if (recov < 1)
        {
            numLabel2.text = string.Format(I18N.T("magic_net_39"), defendLimit.ToPermil());
        }
        else
        {
            numLabel2.text = I18N.T("magic_name_4") + UIUsefulTool.FormatTimeStr(recov);
        }
	}

	void CloseWindow()
	{
		// The space page is closed together with the window.
		DataMgr.Instance.CloseSpacePage ();
		Close ();
	}
	
	public override void Open(UIData uidata, object data = null)
	{
		base.Open(uidata, data);
		AssetsMgr.Instance.GetAsset(new GameObjectLoadedCallback(onLoadRes), "ui.ab", new string[] { anb });
	}
}
